/*
 * Follows the player each frame, easing x and y toward the player's offset position, fixing z at
 * zDistance behind, and keeping x at or above leftLimit.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {

	public Transform player;
	public float smoothTime;
	public float zDistance=-10f;
	public float leftLimit=-3f;
	public float xOffset;
	public float yOffset;
	Vector3 targetPosition;
	Vector2 velocity;
	// Use this for initialization
	void Start () {
		// Resets any yOffset set in the Inspector to zero.
		yOffset=0;
	}
	
	// Update is called once per frame
	void Update () {
		if(player!=null){
			targetPosition.x=Mathf.SmoothDamp(targetPosition.x,player.position.x+xOffset,ref velocity.x, smoothTime);
			targetPosition.y=Mathf.SmoothDamp(targetPosition.y,player.position.y+yOffset,ref velocity.y, smoothTime);
			targetPosition.z=player.position.z+zDistance;
			transform.position=targetPosition;
			// For example, a smoothed x of -5 with leftLimit -3 becomes -3.
			transform.position=new Vector3(Mathf.Clamp(transform.position.x,leftLimit,999999),transform.position.y,transform.position.z);
		}

	}
}
