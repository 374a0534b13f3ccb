/*
 * Holds one PvP user's server data: IDs, leader drone stats, its drone and weapon kinds, a regular
 * drone with two special damage types and their counts, and gold. Every field has a default, so
 * missing values read as empty strings, zero or None.
 */
using UnityEngine;

public class HttpsReturnValue_LoadPVPUserInfos 
{
	public string 	pvp_id 					= string.Empty;
	public string 	facebook_id 			= string.Empty;

	
	public int 		leaderDrone_AP			= 0;
	public int 		leaderDrone_ATK			= 0;
	public int 		leaderDrone_DEF			= 0;
	
	public int 		leaderDrone_CRT			= 0;
	
	public GlobalConfig.DroneKindOf leaderDrone_drn_id	= GlobalConfig.DroneKindOf.None;
	
	public int 		leaderDrone_gradeLevel	= 0;
	
	public GlobalConfig.WeaponKindOf leaderDrone_wp_id	= GlobalConfig.WeaponKindOf.None;
	
	
	
	public int 		drone_AP				= 0;
	public int 		drone_ATK				= 0;
	public int 		drone_DEF				= 0;
	
	public GlobalConfig.DroneKindOf drone_drn_id	= GlobalConfig.DroneKindOf.None;
	
	public GlobalConfig.DamageType drone_spl1_type	= GlobalConfig.DamageType.None;
	
	public GlobalConfig.DamageType drone_spl2_type	= GlobalConfig.DamageType.None;
	
	public int 		spl1_count				= 0;
	public int 		spl2_count				= 0;

	
	
	public int 	gold						 = 0;
	
}
