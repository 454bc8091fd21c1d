using UnityEngine;

/// <summary>
/// Sends its message to the target every frame while the button is held, as a pedal does.
/// </summary>
public class RepeatButton : MonoBehaviour {

	public GameObject targetObject;
	public string functionName;
	bool isPressed;

	void OnPress (bool pressed) {
		isPressed = pressed;
	}

	void Update () {
		if (isPressed && targetObject != null) {
			targetObject.SendMessage(functionName);
		}
	}
}
