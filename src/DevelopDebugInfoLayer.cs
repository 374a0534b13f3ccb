/*
 * Drives a developer-only panel that shows saved player state: drone and leader-drone counts, the
 * leader drones' kinds in a popup list, account fields, the selected team drone identifiers, relic
 * count and push token. The object removes itself in Awake unless DF.IS_TEST_LAYER_USE is set.
 * Open slides the panel in and then refills every label from FileDataManager through UpdateInfos.
 * Close slides it back by the same amount. Buttons reach both through PushedTestOpen and
 * PushedTestClose.
 */
using UnityEngine;
using System.Collections.Generic;

public class DevelopDebugInfoLayer : MonoBehaviour {

	public GameObject              panelOfOBJ;

	// 보유 드론 카운트
	public UILabel                 cp_labelOfHaveDroneCount;
	public UILabel                 cp_labelOfHaveLeaderDroneCount;
	public UILabel                 cp_facebookID;
	public UILabel                 cp_nickName;
	public UIPopupList			   cp_popupList;
	public UILabel                 cp_labelOfAtkTeamLederDroneUUID;
	public UILabel				   cp_labelOfDefTeamLeaderDroneUUID;
	public UILabel				   cp_labelOfAtkDrone1;
	public UILabel				   cp_labelOfAtkDrone2;
	public UILabel				   cp_labelOfAtkDrone3;
	public UILabel				   cp_labelOfAtkDrone4;
	public UILabel				   cp_labelOfAtkDrone5;
	public UILabel                 cp_labelOfRelicCount;
	public UILabel				   cp_labelOfDefDrone;
	public UILabel                 cp_labelOfPushToken;


	[HideInInspector]
	public bool                    isOpenCurrent    = false; 

	private BBActionManager        cp_actionManager;

	void Awake() {
		cp_actionManager = BBActionManager.shared ();
		// Destroy is deferred to the end of the frame, so the action manager has already been
		// fetched by then; with the flag off, the whole panel object goes away.
		if (!DF.IS_TEST_LAYER_USE) {
			Destroy( gameObject );
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Open() {
		isOpenCurrent = true;

		// A relative 0.2 second bounce move; Close applies the opposite -640 offset, so one Close
		// undoes the shift of one Open.
		BBActionForTime action = cp_actionManager.BBAction_MoveBy( panelOfOBJ, 0.2f, 0, new Vector3( 640, 0, 0 ), Holoville.HOTween.EaseType.EaseOutBounce );
		action.RunAction ();

		// Update Info
		UpdateInfos ();
	}

	public void Close() {
		isOpenCurrent = false;

		BBActionForTime action = cp_actionManager.BBAction_MoveBy( panelOfOBJ, 0.2f, 0, new Vector3( -640, 0, 0 ), Holoville.HOTween.EaseType.EaseOutBounce );
		action.RunAction ();
	}

	/// <summary>
	/// Data is read once per Open, so the labels show what FileDataManager held at that moment and
	/// do not follow later changes while the panel stays open.
	/// </summary>
	private void UpdateInfos() {
		List<DroneInfoData> tempHasDroneAll = FileDataManager.GetHaveDroneInfoAll_FormDroneData ();
		cp_labelOfHaveDroneCount.text = tempHasDroneAll.Count.ToString ();
	
		// Pick List on UI by count =====
		List<DroneInfoData> tempHasLeaderDroneAll = FileDataManager.GetHaveLeaderDroneInfoAll_FormLeaderDroneData ();
		cp_labelOfHaveLeaderDroneCount.text = tempHasLeaderDroneAll.Count.ToString ();

		// PocketList
		List<string> tempListOfPocketList = new List<string>();
		// The list gets one entry per owned leader drone, so two drones of the same kind put the
		// same text in the popup twice.
		foreach (DroneInfoData selHaveLeaderDrone in tempHasLeaderDroneAll) {
			tempListOfPocketList.Add(selHaveLeaderDrone.kindOfDrone.ToString());
		}

		cp_popupList.items = tempListOfPocketList;
	
		// Facebook ID & nick Name
		PlayerInfoData tempPlayerInfodata = FileDataManager.GetPlayerUserInfoData ();
		cp_facebookID.text = tempPlayerInfodata.facebookAccount;
		cp_nickName.text = tempPlayerInfodata.nickName;
		
		cp_labelOfAtkTeamLederDroneUUID.text = tempPlayerInfodata.uuidOfSelectedAttakLeaderDrone;
		cp_labelOfDefTeamLeaderDroneUUID.text = tempPlayerInfodata.uuidOfSelectedDefenseLeaderDrone;

		cp_labelOfAtkDrone1.text = tempPlayerInfodata.uuidOfAtckTeamDrone1;
		cp_labelOfAtkDrone2.text = tempPlayerInfodata.uuidOfAtckTeamDrone2;
		cp_labelOfAtkDrone3.text = tempPlayerInfodata.uuidOfAtckTeamDrone3;
		cp_labelOfAtkDrone4.text = tempPlayerInfodata.uuidOfAtckTeamDrone4;
		cp_labelOfAtkDrone5.text = tempPlayerInfodata.uuidOfAtckTeamDrone5;
		
		cp_labelOfDefDrone.text = tempPlayerInfodata.uuidOfDefenseTeamDrone;
		
		// The relic label is filled from the artifact count.
		cp_labelOfRelicCount.text = FileDataManager.GetArtifactCount().ToString();
		
		cp_labelOfPushToken.text = FileDataManager.GetPushAlarmToken();
	}


	// Pushed =================================================
	public void PushedTestOpen() {
		Open ();
	}

	public void PushedTestClose() {
		Close ();
	}
}
