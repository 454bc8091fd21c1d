using UnityEngine;

public class ButtonBlink : MonoBehaviour {
	public UILabel label;
	private bool isOn;
	public float blinkRate;
	public Color mainColor=Color.white;
	// Use this for initialization
	void Start () {
		// Each call toggles visibility, so one on-off cycle spans two blinkRate intervals.
		InvokeRepeating ("Blink",0,blinkRate);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void Blink(){
		if(isOn){
			label.color=Color.clear;
			isOn=false;
		}else{
			label.color=mainColor;
			isOn=true;
		}
	}
}
