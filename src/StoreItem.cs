using UnityEngine;

/// <summary>
/// A vehicle or stage in the menu that has to be bought before it can be used.
/// </summary>
public class StoreItem : MonoBehaviour {

	public GameObject lockObject;	//Shows that the item is locked, with its price.

	public void Unlock () {
		lockObject.SetActive(false);
	}
}
