/*
 * Holds one store entry: a drone kind, its level, experience, gold and battery; the level defaults
 * to 1.
 */
using UnityEngine;

public class HttpsReturnValue_GetStoreList{

	public GlobalConfig.DroneKindOf kindOfDrone = GlobalConfig.DroneKindOf.None;
	public int droneLevel 			= 1;
	public int exp 					= 0;
	
    public int gold					= 0;
	public int battery				= 0;
	
	
	
}
