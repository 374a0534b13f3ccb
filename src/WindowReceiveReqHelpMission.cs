/*
 * Lists friends' help requests for a mission and lets the player accept one. On Show the window
 * fetches the list from the server, and a coroutine builds one ReceiveReqHelpCell per entry down a
 * draggable panel, subscribing to each cell's Go event. Each cell shows the requester's nickname
 * and loads up to five profile pictures. Pushing Go sends an accept call for that request. On
 * success a battery is added and a success or failure pop-up is shown, and in every case the list
 * is rebuilt from the server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Ionic.Zlib;

using Holoville.HOTween;

/// <summary>
/// One row of the list. It keeps the server entry it was built from, so the window's handler can
/// read the request's mission id from it.
/// </summary>
public class ReceiveReqHelpCell : MonoBehaviour
{

		public UILabel cp_labelOfNickName;
		public UITexture cp_textureOwner;
		public UITexture cp_textureHelper1;
		public UITexture cp_textureHelper2;
		public UITexture cp_textureHelper3;
		public UITexture cp_textureHelper4;

		public event System.Action<ReceiveReqHelpCell> WhenPushedGoButton;

		public HttpsReturnValue_GetHelpMissionList helpReqOwnerInfo;

		private HttpsManager cp_httpsManager;	
	
		void Awake ()
		{
			// If no object carries the HttpsManager tag, the lookup returns null and GetComponent
			// fails with a null reference.
			cp_httpsManager = GameObject.FindGameObjectWithTag ("HttpsManager").GetComponent<HttpsManager> ();
		}

	
		void Start ()
		{
		
		}

	void Update ()
	{
	
	}
	
	/// <summary>
	/// Stores the entry and fills the row. Each of the five textures loads in its own coroutine, so
	/// the images arrive independently and in any order.
	/// </summary>
	public void InitRcvReqHelpCell (HttpsReturnValue_GetHelpMissionList _helpReqOnwerInfo)
	{
			helpReqOwnerInfo = _helpReqOnwerInfo;
						
			cp_labelOfNickName.text = FileDataManager.GetFacebookFriendNickName(helpReqOwnerInfo.request_facebook_id);
							
			ProfileImageLoadingForFacebook (cp_textureOwner, helpReqOwnerInfo.request_facebook_id);
			ProfileImageLoadingForFacebook (cp_textureHelper1, helpReqOwnerInfo.fb_friend1_id);
			ProfileImageLoadingForFacebook (cp_textureHelper2, helpReqOwnerInfo.fb_friend2_id);
			ProfileImageLoadingForFacebook (cp_textureHelper3, helpReqOwnerInfo.fb_friend3_id);
			ProfileImageLoadingForFacebook (cp_textureHelper4, helpReqOwnerInfo.fb_friend4_id);

	}

	public void ProfileImageLoadingForFacebook (UITexture _texture , string _id)
	{
			StartCoroutine (Coroutin_ProfileImageLoadingForFacebook (_texture ,  _id));
		}

	IEnumerator Coroutin_ProfileImageLoadingForFacebook (UITexture _texture , string _id)
	{
			// A null or empty id ends the coroutine without touching the texture, so unused helper
			// slots keep their prefab image.
			if (_id == string.Empty || _id == null) {
					yield break;		
			}

			string URL = "http://graph.facebook.com/" + _id + "/picture";
			
			WWW www = new WWW (URL);
			yield return www;
		
			// The texture is replaced only when the request produced one; otherwise the existing
			// image stays.
			if (www.texture) {
					_texture.mainTexture = www.texture;
			}
		
	}

	public void PushedGo ()
	{
			// The window subscribes to this event when it builds the row, so a tap reaches
			// Event_WhenPushedGoButton with this cell.
			WhenPushedGoButton (this);
		}



}


/// <summary>
/// Owns the rows it creates and tracks them in arrayOfHelpOwnerCell, so each rebuild can destroy
/// the previous ones.
/// </summary>
public class WindowReceiveReqHelpMission : MonoBehaviour
{
	public GameObject prefab_receiveReqHelpCell;
	public GameObject prefab_toastMessage;
	public GameObject PanelHelpOwnerListsDraggableOBJ;
	public GameObject panelHelpReqReceiveOBJ;
	public PopupLayer cp_popupLayer;

	private HttpsManager cp_httpsManager;
	private BBActionManager cp_actionManager;
	
	private List<ReceiveReqHelpCell> arrayOfHelpOwnerCell = new List<ReceiveReqHelpCell> ();

			private MissionLayer cp_missionLayer;

	

		void Awake ()
		{
					cp_actionManager = BBActionManager.shared ();
					
				cp_httpsManager = GameObject.FindGameObjectWithTag ("HttpsManager").GetComponent<HttpsManager> ();
			// Needs an object tagged MissionLayer in the scene; it supplies the battery bar, the
			// pop-up layer and the received-help check used after an accept.
			cp_missionLayer = GameObject.FindGameObjectWithTag ("MissionLayer").GetComponent<MissionLayer> ();

	
		}

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	//--- INIT --- //
	public void InitReceiveReqHelpOwnerCells ()
	{
			// 기존에 셀들이 있다면 모두 없애주어야 한다.
			foreach(ReceiveReqHelpCell cell in arrayOfHelpOwnerCell)
			{
					// Old rows are destroyed before the new fetch, so a rebuild never stacks on
					// top of a previous list.
					Destroy(cell.gameObject);
			}
		
			arrayOfHelpOwnerCell.Clear();

			// The coroutine ends this loading block after the last row; the failure branch below
			// ends it when the request fails.
			BBUtilManager.StartLoadingBlocking (TextLocalManager.GetText ("WaitingServerResponse"));

			cp_httpsManager.GetHelpMissionList (
		(
			List<HttpsReturnValue_GetHelpMissionList> _arrayOfHelpeReqInfos , bool isSuccess) => 
			{
					if(isSuccess == true){

						// Rows are built over several frames, so the loading block stays up until
						// the whole list is in place.
						StartCoroutine(_Coroutine_SetListCell(_arrayOfHelpeReqInfos));

					}else{
						
						BBUtilManager.EndLoadingBlocking();
					}
				
			}					
				);
	}

		private IEnumerator _Coroutine_SetListCell (List<HttpsReturnValue_GetHelpMissionList> _arrayOfHelpeReqInfos)
		{
				yield return new WaitForSeconds (0.1f);//0.1초뒤 실행
				
			float firstSeroPos = 145.0f;
			float intervalSero = 120.0f;
		
			for (int i =0; i < _arrayOfHelpeReqInfos.Count ; i++) {
			
					HttpsReturnValue_GetHelpMissionList helpOwnerInfoData = _arrayOfHelpeReqInfos [i];
				
					GameObject cellOBJ = Instantiate (prefab_receiveReqHelpCell) as GameObject;
					cellOBJ.transform.parent = PanelHelpOwnerListsDraggableOBJ.transform;
					// Rows step down from y=145 in steps of 120: row 0 at 145, row 1 at 25, row 2
					// at -95.
					cellOBJ.transform.localPosition = new Vector3 (0, firstSeroPos - (intervalSero * i), 0);
				
					ReceiveReqHelpCell cp_cell = cellOBJ.GetComponent<ReceiveReqHelpCell> ();
				
					cp_cell.InitRcvReqHelpCell (helpOwnerInfoData);
				
					// Removing the handler before adding it keeps it attached exactly once per
					// cell.
					cp_cell.WhenPushedGoButton -= Event_WhenPushedGoButton;
					cp_cell.WhenPushedGoButton += Event_WhenPushedGoButton;
				
					arrayOfHelpOwnerCell.Add (cp_cell);
				
					yield return new WaitForSeconds (0.05f);//0.05초뒤 실행
			}
		
			BBUtilManager.EndLoadingBlocking ();
	}
	
	//---------------------- //
	public void Show ()
	{
			this.gameObject.SetActive (true);
			
			cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectPopupOpen();
					
			// The list is rebuilt on every open, so it shows the server's current requests.
			InitReceiveReqHelpOwnerCells ();

			// The panel starts off-screen at y=1500 and slides to (320, 480) over 0.3 seconds with
			// an overshoot.
			panelHelpReqReceiveOBJ.transform.localPosition = new Vector3 (320, 1500, 0);
			BBActionForTime action = cp_actionManager.BBAction_MoveTo (panelHelpReqReceiveOBJ, 0.3f, 0, new Vector3 (320, 480, 0), EaseType.EaseOutBack);
			action.RunAction ();

	}


	public void Hide ()
	{
			this.gameObject.SetActive (false);
	}


    //--- 버튼 이벤트 ---//
	public void PushedCloseButton ()
	{
		cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
				Hide ();
		}



	//===================== 셀내에서 나눔하기 버튼을 눌렀을경우 셀을 참조하여 이벤트받아서 처리해준다.-========= ///
	public void Event_WhenPushedGoButton (ReceiveReqHelpCell _cell)
	{
			// This loading block is closed at the end of the callback, after the list rebuild has
			// been started.
			BBUtilManager.StartLoadingBlocking (TextLocalManager.GetText ("SendingDatasToServer"));

			cp_httpsManager.IWillHelpMission (_cell.helpReqOwnerInfo.req_mission_id, (bool isHelpSuccess ,int remainBatteryCount, bool isSuccess) => {
					
					if(isSuccess == true){
						// isSuccess reports whether the server call went through; isHelpSuccess
						// reports whether accepting the help worked. remainBatteryCount is not
						// read here.
						if(isHelpSuccess == true){
							BBDebug.Log(" 도움요청온것에대한 수락이 성공하였다. 도움수락 성공시 배터리 1개지급~");
								
								// 배터리 회복시킨다.
								cp_missionLayer.cp_lobbySceneManager.cp_topInterfaceLayer.AddBattery(DF.RCV_HELP_CONFIRM_SUCCESS_BATTERY_CNT);
								
								
								// 도움 도와주기 성공팝업에 대한ㄷㄷㄷㄷㄷ 처리를해준다. 팝업주구
								cp_missionLayer.cp_lobbySceneManager.cp_popupLayer.ShowHelpSuccessPop();
									// After a successful accept, the mission layer checks again
									// for received help messages.
									cp_missionLayer.CheckHaveReceivedHelpMessage();
						}else{
							BBDebug.Log(" 도움요청온것에대한 수락이 실패하였다");
							
							// 도움 도와주기 실패팝업에 대한 ㄷㄷㄷㄷㄷ팝업처리를해준다!!!!!!

							cp_missionLayer.cp_lobbySceneManager.cp_popupLayer.ShowHelpFailPop();
						}
					}else{
						BBDebug.Log(" 도움요청온것을 수락하는중 서버에러");
						BBUtilManager.ShowToastMessage(TextLocalManager.GetText("ServerWorkFail"));
					}
					
					BBDebug.Log("나에게 도움요청한목록을 서버로부터 다시불러와서 재세팅해준다");
					// The list is fetched again after every outcome, so the rows match what the
					// server now returns.
					InitReceiveReqHelpOwnerCells ();
		
					BBUtilManager.EndLoadingBlocking();
						
					});					
			
	}



}
