/*
 * Fills one team drone card from a DroneInfoData. It writes life, dmg and def into labels, asks
 * the tagged AtlasBoxManager to set the profile sprite, and picks a special-weapon icon from
 * dmg_type. Awake finds the atlas manager and the child sprite, so InitTeamDroneCard needs to run
 * after Awake.
 */
using UnityEngine;

public class TeamDroneCard : MonoBehaviour {

	public 		UILabel 		cp_labelOfAP;
	public 		UILabel 		cp_labelOfAttackPower;
	public 		UILabel 		cp_labelOfDefense;
	public 		UISprite 		cp_profileSprite;
	/// <summary>
	/// Kept from the last InitTeamDroneCard call, so other code can read which drone the card
	/// shows.
	/// </summary>
	public 		DroneInfoData 	droneData;

	private		AtlasBoxManager	cp_atlasBoxManager;
	private		UISprite		ng_specialWeaponIcon;

	void Awake () 
	{
		GameObject atlasBoxManagerOBJ = GameObject.FindGameObjectWithTag("AtlasBoxManager");
		cp_atlasBoxManager = 	atlasBoxManagerOBJ.GetComponent< AtlasBoxManager >();

		// Looks up a child transform by name. If no child called ng_specialWeapon exists,
		// GetComponent is called on null and Awake throws.
		ng_specialWeaponIcon = gameObject.transform.FindChild( "ng_specialWeapon" ).GetComponent< UISprite > ();
	}

	public void InitTeamDroneCard( DroneInfoData _droneData )
	{
		droneData = _droneData;
		// The AP label shows the drone's life value, not a separate stat.
		cp_labelOfAP.text = droneData.life.ToString();
		cp_labelOfAttackPower.text = droneData.dmg.ToString();
		cp_labelOfDefense.text = droneData.def.ToString();

		// The profile sprite is chosen from both kind and level, so the same kind at another level
		// can show a different image.
		cp_atlasBoxManager.SetDroneProfileImage (droneData.kindOfDrone, droneData.droneLevel, cp_profileSprite);

		// Each of the fourteen weapon types listed maps to one sprite name. A type that is not
		// listed leaves spriteName unchanged, so a card that is filled again keeps its previous
		// icon.
		if( droneData.dmg_type == GlobalConfig.SpecialWeaponType.ACHO )
		{
			// The icon numbering does not follow the order of the checks: ACHO gets sp2_icon while
			// BONK gets sp1_icon.
			ng_specialWeaponIcon.spriteName = "sp2_icon";
			
		}
		else if(  droneData.dmg_type == GlobalConfig.SpecialWeaponType.BONK )
		{
			ng_specialWeaponIcon.spriteName = "sp1_icon";
			
		}
		else if(  droneData.dmg_type == GlobalConfig.SpecialWeaponType.NEEDL )
		{
			ng_specialWeaponIcon.spriteName = "sp3_icon";
			
		}
		else if(  droneData.dmg_type == GlobalConfig.SpecialWeaponType.ATOM )
		{
			ng_specialWeaponIcon.spriteName = "sp4_icon";
			
		}
		else if(  droneData.dmg_type == GlobalConfig.SpecialWeaponType.TIMEUP )
		{
			ng_specialWeaponIcon.spriteName = "time_plus_icon";
			
		}
		else if(  droneData.dmg_type == GlobalConfig.SpecialWeaponType.SPLTRNUP )
		{
			ng_specialWeaponIcon.spriteName = "turn_plus_icon";
			
		}
		else if(  droneData.dmg_type == GlobalConfig.SpecialWeaponType.ATKUP )
		{
			ng_specialWeaponIcon.spriteName = "atk_plus_icon";	
		
		}
		else if(  droneData.dmg_type == GlobalConfig.SpecialWeaponType.RCV )
		{
			ng_specialWeaponIcon.spriteName = "recovery_icon";	
			
		}
		else if(  droneData.dmg_type == GlobalConfig.SpecialWeaponType.GLDUP )
		{
			ng_specialWeaponIcon.spriteName = "gold_plus_icon";	
			
		}
		else if(  droneData.dmg_type == GlobalConfig.SpecialWeaponType.NOCTL )
		{
			ng_specialWeaponIcon.spriteName = "inop_icon";		
			
		}
		else if(  droneData.dmg_type == GlobalConfig.SpecialWeaponType.ADDDMG )
		{
			ng_specialWeaponIcon.spriteName = "second_strike_icon";		
			
		}
		else if(  droneData.dmg_type == GlobalConfig.SpecialWeaponType.ENMDEFZERO )
		{
			ng_specialWeaponIcon.spriteName = "def_crash_icon";		
			
		}
		else if(  droneData.dmg_type == GlobalConfig.SpecialWeaponType.ENMDEFDN )
		{
			ng_specialWeaponIcon.spriteName = "def_minus_icon";		
			
		}
		else if(  droneData.dmg_type == GlobalConfig.SpecialWeaponType.ENMATKDN )
		{
			ng_specialWeaponIcon.spriteName = "enemy_atk_minus_icon";
		}


	}
}
