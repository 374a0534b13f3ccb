/*
 * Loads the StartMenu scene when any EasyButton is released, staying subscribed only while enabled
 * and not destroyed.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour {

	void OnEnable()
	{
		EasyButton.On_ButtonUp += On_ButtonUp;
	}
	
	void OnDisable()
	{
		EasyButton.On_ButtonUp -= On_ButtonUp;
	}
	
	void OnDestroy()
	{
		EasyButton.On_ButtonUp -= On_ButtonUp;
	}
	
	void On_ButtonUp (string buttonName)
	{
		Application.LoadLevel("StartMenu");
	}
}
