using UnityEngine;

/// <summary>
/// Shows the car's speed on this object's label, from how far the car moved this frame.
/// </summary>
public class Speedometer : MonoBehaviour {

	CarControl car;
	float lastX;

	public void SetCar (CarControl newCar) {
		car = newCar;
		lastX = car.transform.position.x;
	}

	void Update () {
		if (car != null && Time.deltaTime > 0) {
			float speed = Mathf.Abs(car.transform.position.x - lastX) / Time.deltaTime;
			lastX = car.transform.position.x;
			GetComponent<UILabel>().text = Mathf.FloorToInt(speed * 3.6f) + " KM/H";
		}
	}
}
