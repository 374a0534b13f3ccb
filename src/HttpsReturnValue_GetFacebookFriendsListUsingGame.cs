/*
 * Holds one game-using Facebook friend's ID, nickname and image URL.
 */
using UnityEngine;

public class HttpsReturnValue_GetFacebookFriendsListUsingGame
{
	public string 	facebookID;
	public string 	facebookNickName;
	public string 	imageURL;
}
