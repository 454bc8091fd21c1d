/*
 * Opens the scene's MenuManager menu on start and quits the application when Escape is pressed.
 */
using UnityEngine;

public class InitGame : MonoBehaviour 
{
	MenuManager menMan;

	void Start() 
	{
		menMan = FindObjectOfType(typeof(MenuManager)) as MenuManager;
		menMan.OpenMenu();
	}

	void Update()
	{

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
