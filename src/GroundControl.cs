using UnityEngine;

public class GroundControl : MonoBehaviour {

	GroundSpawner spawner;	//This variable will hold our GroundSpawner component.

	static string playerTag = "Player";	//This is the tag we will use the to identify the player.

	void Start () {
		spawner = FindObjectOfType(typeof(GroundSpawner)) as GroundSpawner;

		// Draws the parent ground piece above objects that use lower sorting orders.
		transform.parent.renderer.sortingOrder = 10;
	}

	void Update () {
		
	}

	/// <summary>
	/// Each contact with the player asks for new terrain, passing the parent piece as the reference
	/// point.
	/// </summary>
	void OnCollisionEnter2D(Collision2D other) {
		if (other.collider.CompareTag(playerTag)) {
			spawner.NewSpawn(transform.parent.gameObject);
		}
	}
}
