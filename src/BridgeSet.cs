using UnityEngine;

public class BridgeSet : MonoBehaviour {
	public HingeJoint2D leftJoint;
	public HingeJoint2D rightJoint;
	// Use this for initialization
	void Start () {
		leftJoint.connectedAnchor=new Vector2(transform.position.x-3.65f,transform.position.y-0.013f);
		rightJoint.connectedAnchor=new Vector2(transform.position.x+4.5569f,transform.position.y+0.3652033f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
