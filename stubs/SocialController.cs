// Stand-in for the ad and social services: no ad network is reached; it prints that an ad would show.
using UnityEngine;

public class SocialController : MonoBehaviour
{
	public void ShowAd ()
	{
		Debug.Log("An ad would show here");
	}
}
