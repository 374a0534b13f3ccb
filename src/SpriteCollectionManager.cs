/*
 * Sets a tk2d sprite to one named drone icon from the assigned collection, whatever kind and grade
 * are passed.
 */
using UnityEngine;

public class SpriteCollectionManager : MonoBehaviour
{

	public tk2dSpriteCollection sc_photon_droneIcon;
	
	public void SetDroneProfileIcon(GlobalConfig.DroneKindOf _kindOfDrone,int _gradeLevel,tk2dSprite _sprite)
	{
		 _sprite.SetSprite(sc_photon_droneIcon.spriteCollection, "icon_photon_drone_1_3");
	}
}
