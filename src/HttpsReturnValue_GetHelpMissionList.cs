/*
 * Holds one help request: the requester's Facebook ID, the mission ID and four friend ID fields.
 */
using UnityEngine;

public class HttpsReturnValue_GetHelpMissionList {
	
	public string 	request_facebook_id;
	public string 	req_mission_id;
	
	public string	fb_friend1_id;
	public string	fb_friend2_id;
	public string	fb_friend3_id;
	public string	fb_friend4_id;
	
	
}
