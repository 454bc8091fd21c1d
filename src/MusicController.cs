using UnityEngine;

/// <summary>
/// Plays one looping-track source and swaps its clip between menu and game music.
/// </summary>
public class MusicController : MonoBehaviour 
{

	public AudioClip audioMenu;
	public AudioClip audioGame;
	public AudioSource aud;

	// Use this for initialization
	void Start () 
	{
	}

	public void SwitchToGame()
	{
		// Stopping before assigning the clip restarts the new track from the beginning.
		aud.Stop();
		aud.clip = audioGame;
		aud.Play();
	}
	
	public void SwitchToMenu()
	{
		aud.Stop();
		aud.clip = audioMenu;
		aud.Play();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
