/*
 * Holds a user-info server response: mission progress, currencies, Facebook ID, PvP fields and a
 * time string.
 */
using UnityEngine;

public class HttpsReturnValue_GetUserInfo 
{

	public int mission_group;
	public int mission_level;
	public int gold;
	public int battery;
	public string facebook;
	
	public string pvp_nickname;
	public int pvp_exp;
	public int pvp_level;
	
	
	public string last_time;
	
}
