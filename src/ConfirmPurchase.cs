using UnityEngine;

/// <summary>
/// The yes/no dialog for buying a vehicle, a stage or an upgrade; the coins are taken only on yes.
/// </summary>
public class ConfirmPurchase : MonoBehaviour {

	public UILabel messageLabel;
	public MenuManager menuManager;

	string item;
	int cost;
	int coins;
	UpgradeItem upgradeItem;
	int level;

	public void Open (string newItem, string message, int newCost, int newCoins) {
		OpenUpgrade(newItem, message, newCost, newCoins, null, 0);
	}

	public void OpenUpgrade (string newItem, string message, int newCost, int newCoins, UpgradeItem newUpgradeItem, int newLevel) {
		item = newItem;
		cost = newCost;
		coins = newCoins;
		upgradeItem = newUpgradeItem;
		level = newLevel;
		messageLabel.text = message;
		gameObject.SetActive(true);
	}

	//The yes button.
	void Confirm () {
		if (upgradeItem == null) {
			menuManager.ConfirmPurchase(item, coins - cost);
		} else {
			// UpgradeItem saves the level it is handed, so it gets the new one.
			menuManager.UpdateCoin(coins - cost);
			upgradeItem.ConfirmUpgrade(item, level + 1);
		}
		Close();
	}

	//The no button.
	public void Close () {
		gameObject.SetActive(false);
	}
}
