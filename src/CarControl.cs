using UnityEngine;

/// <summary>
/// Drives the vehicle along x while a pedal is held and burns petrol doing it; an empty tank ends
/// the run. There is no physics engine here, so the car moves its own transform.
/// </summary>
public class CarControl : MonoBehaviour {

	public Color dirtColor;
	public bool isReady = true;
	public float petrolValue = 100;	//0 to 100, shown by the fuel guage.
	float petrolPerSecond = 2.5f;
	float baseSpeed = 10f;
	float speedPerLevel = 2f;

	public int engineLevel = 1;
	public int tyreLevel = 1;
	public int suspensionLevel = 1;
	public int airControlLevel = 1;

	GameManager gameManager;

	void Start () {
		gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
	}

	//Sent every frame by the gas pedal's RepeatButton.
	void Accelerate () {
		Drive(1);
	}

	//Sent every frame by the brake pedal's RepeatButton; it reverses.
	void Brake () {
		Drive(-1);
	}

	void Drive (float direction) {
		if (!isReady || petrolValue <= 0) {
			return;
		}
		transform.position += new Vector3(direction * (baseSpeed + speedPerLevel * engineLevel) * Time.deltaTime, 0, 0);
		petrolValue -= petrolPerSecond * Time.deltaTime;
		if (petrolValue <= 0) {
			petrolValue = 0;
			gameManager.Die("OUT OF FUEL");
		}
	}
}
