/*
 * Holds restored account data: the user key and token, mission progress, gold, battery, artifact,
 * and lists of leader and regular drones. The defaults start at Photon mission 1 with zero
 * currencies and empty lists, so a partial response still gives usable values.
 */
using UnityEngine;

public class HttpsReturnValue_RestoreData 
{
	
	public string 	usr_key 		= string.Empty;
	public string 	usr_token 		= string.Empty;
	
	
	public GlobalConfig.MissionZoneKindOf 	missionGroupKindOf 	= GlobalConfig.MissionZoneKindOf.Photon;
	public int			missionNumber						= 1;
	
	
	public int 			gold 								= 0;
	public int 			battery 							= 0;
	public int 			artifact							= 0;
	

	// 배열로 구성되어있는 리더드론정보
	public System.Collections.Generic.List<DroneInfoData>		arrayOfLeaderDroneInfo 	= new System.Collections.Generic.List<DroneInfoData>();
	public System.Collections.Generic.List<DroneInfoData>		arrayOfDroneInfos 		= new System.Collections.Generic.List<DroneInfoData>();
}
