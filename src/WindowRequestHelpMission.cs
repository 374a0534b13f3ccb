/*
 * Lets the player ask friends who play the game for help with a boss mission.
 * InitFacebookFriendsCell fetches those friends for the given mission group and number. It builds
 * a FacebookFriendCell for each friend not already in the mission info window's helper list. Show
 * hides the mission info window and slides this panel in; Hide shows the mission info window
 * again. PushedSend joins the ids of all listed cells with commas and sends one help request,
 * closing the window on success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Ionic.Zlib;

using Holoville.HOTween;

/// <summary>
/// One friend row, holding the id and nickname that the window reads when sending.
/// </summary>
public class FacebookFriendCell : MonoBehaviour
{
	public string facebookID;
	public string nickName;
	public UITexture cp_profileTextureImage;
	public UILabel cp_labelOfName;
	public GameObject buttonOfCheckOBJ;
	public bool isChecked = false;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	public void InitFacebookFriendCell (string _facebookID, string _nickName, string imageURL)
	{
		facebookID = _facebookID;
		nickName = _nickName;
		
		cp_labelOfName.text = nickName.ToString ();
				
		ProfileImageLoadingForFacebook (imageURL);
	}
	
	public void ProfileImageLoadingForFacebook (string URL)
	{
		
		StartCoroutine (Coroutin_ProfileImageLoadingForFacebook (URL));
	}
	
	IEnumerator Coroutin_ProfileImageLoadingForFacebook (string URL)
	{
		WWW www = new WWW (URL);
		yield return www;
		
		// The texture is replaced only when the download produced one.
		if (www.texture) {
			cp_profileTextureImage.mainTexture = www.texture;
		}
		
	}
	
	public void PushedCheck ()
	{
		isChecked = true;
		buttonOfCheckOBJ.SetActive (false);
	}
}


//--------------------------------------//
//--------------------------------------//
//--------------------------------------//
public class WindowRequestHelpMission : MonoBehaviour
{
	public GameObject prefab_FacebookFriendCell;
	public GameObject prefab_toastMessage;

	/// <summary>
	/// InitFacebookFriendsCell stores these, and PushedSend sends them with the request.
	/// </summary>
	public int missionNumber = 0;
	public int missionGroup = 0;
	
	public GameObject panelOfHelpRequest;
	public GameObject PanelFriendListDraggableOBJ;

	public MissionLayer cp_missionLayer;

	
	private HttpsManager cp_httpsManager;
	private BBActionManager cp_actionManager;
	
	private List<FacebookFriendCell> arrayOfFacebookFriendCell = new List<FacebookFriendCell> ();

//------------------------------------------- //
	void Awake ()
	{
		cp_actionManager = BBActionManager.shared ();
		cp_httpsManager = GameObject.FindGameObjectWithTag ("HttpsManager").GetComponent<HttpsManager> ();
	}
	
	//------------------------------------------------------------
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	
	
	public void InitFacebookFriendsCell (int _missionNumber, int _missionGroup)
	{
		missionNumber = _missionNumber;
		missionGroup = _missionGroup;
		
		// 기존에 셀들이 있다면 모두 없애주어야 한다.
		foreach (FacebookFriendCell cell in arrayOfFacebookFriendCell) {
			// Rows from the previous fetch are destroyed first, so the list never doubles.
			Destroy (cell.gameObject);
		}
		
		arrayOfFacebookFriendCell.Clear ();
		
		BBUtilManager.StartLoadingBlocking (TextLocalManager.GetText ("WaitingServerResponse"));

        // The loading block ends after the callback on both success and failure.
        cp_httpsManager.GetFacebookFriendsListForUsingThisGame(_missionGroup, _missionNumber, (_arrayOfFriendList, isSuccess) => {
            if (isSuccess == true)
            {
                float firstSeroPos = 145.0f;
                float intervalSero = 105.0f;

                BBDebug.Log("페이스북친구리스트 셀들을 생성해준다");

                // facebookID , nickname, imageURL 에 대한 리스트가 담겨있다.
                for (int i = 0; i < _arrayOfFriendList.Count; i++)
                {
                    HttpsReturnValue_GetFacebookFriendsListUsingGame _friend = _arrayOfFriendList[i];

                    // Friends already helping with this mission get no row.
                    if (cp_missionLayer.cp_windowMissionInfo.arrayOfBossMissionHelperFriends.Contains(_friend.facebookID) == true)
                    {
                        continue;
                    }

                    GameObject cellOBJ = Instantiate(prefab_FacebookFriendCell) as GameObject;
                    cellOBJ.transform.parent = PanelFriendListDraggableOBJ.transform;
                    // Rows step down 105 units from y=145, one step for each row already placed,
                    // so skipped friends leave no gap.
                    cellOBJ.transform.localPosition = new Vector3(0, firstSeroPos - (intervalSero * arrayOfFacebookFriendCell.Count), 0);

                    FacebookFriendCell cp_cell = cellOBJ.GetComponent<FacebookFriendCell>();

                    cp_cell.InitFacebookFriendCell(_friend.facebookID, _friend.facebookNickName, _friend.imageURL);

                    arrayOfFacebookFriendCell.Add(cp_cell);
                }
            }

            BBUtilManager.EndLoadingBlocking();
        });
	}
	
		
	public void Show ()
	{
			// The mission info window is hidden while this one is open; Hide shows it again.
			cp_missionLayer.cp_windowMissionInfo.Hide(false);
			
			cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectPopupOpen();
			
			this.gameObject.SetActive(true);

			// The panel slides in from y=1500 to (320, 480) over 0.3 seconds.
			panelOfHelpRequest.transform.localPosition = new Vector3(320,1500,0);
			BBActionForTime action = cp_actionManager.BBAction_MoveTo(panelOfHelpRequest , 0.3f , 0 , new Vector3(320,480,0) , EaseType.EaseOutBack);
			action.RunAction ();
					
	}
	

	public void Hide ()
	{
				cp_missionLayer.cp_windowMissionInfo.Show();
				
				this.gameObject.SetActive(false);
	}


	//------- 버튼 이벤트 ------//
	public void PushedSend ()
	{
		// With no rows there is nobody to ask, so the window closes with no sound and no request.
		if(arrayOfFacebookFriendCell.Count == 0) {
			Hide ();
					return;
		}
		
		cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();

        BBDebug.Log("내가 도움을 요청할 친구목록아이디들을 전송해준다~");
		
		// Builds a comma-separated list: ids a, b and c become a,b,c with no trailing comma.
		string friendIDsStr = string.Empty;
		for (int i = 0; i < arrayOfFacebookFriendCell.Count; i++) {
			FacebookFriendCell cell = arrayOfFacebookFriendCell [i];
			
			if (i == 0) {
				friendIDsStr = cell.facebookID;	
			} else {
				friendIDsStr = friendIDsStr + "," + cell.facebookID;	
			}
		}
		
		BBUtilManager.StartLoadingBlocking (TextLocalManager.GetText ("WaitingServerResponse"));
		cp_httpsManager.RequestHelpMission (friendIDsStr, missionNumber, missionGroup, 
			(bool isSuccess) => {
			
			// The window closes only on success; on failure it stays open with the same rows.
			if (isSuccess == true) {
				BBDebug.Log ("친구들에게 미션도움요청성공~");
				
				// 토스트 메세지로 성공하였다. 메세지 필드위로 흐릿하게 표시해준다
				BBUtilManager.ShowToastMessage (TextLocalManager.GetText ("SuccessedInvitationForBossMission"));
				
					Hide();
			} else {
				BBUtilManager.ShowToastMessage (TextLocalManager.GetText ("ServerWorkFail"));
			}
			
			// The loading block ends after either outcome.
			BBUtilManager.EndLoadingBlocking ();
		});
		
	}
	
	public void PushedCloseButton ()
	{
		cp_missionLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();

				Hide ();
	}
}
