/*
 * One leader-drone slot, shown either as an empty card that leads to the store or as an owned
 * drone with profile image, skin, sell and upgrade buttons. InitBaseLeaderDroneCard picks the
 * state from the data and the number of leaders owned. Profile, upgrade and sell presses raise
 * events that BaseLayer handles, while skin and add presses call BaseLayer directly through
 * cp_BaseLayer.
 */
using UnityEngine;
using System;

public class BaseLeaderDroneCard : MonoBehaviour
{
	//-------------------------------------------------------------
	// 스텟들..
	public GlobalConfig.DroneKindOf kindOfDrone;
	public DroneInfoData leaderDroneData;
	
	/// <summary>
	/// Never assigned in this class, so it must be set before PushedSkin or PushedAdd run.
	/// </summary>
	public BaseLayer cp_BaseLayer;
	
	//-------------------------------------------------------------
	// joint Objects
	public GameObject emptyDroneCardOBJ;
	public GameObject haveDroneCardOBJ;
	
	//-------------------------------------------------------------
	// UI Element..
	public UISprite cp_profileSprite;
	public AtlasBoxManager cp_atlasBoxManager;
	
	public GameObject upgradeButtonOBJ;
	public GameObject buttonOfSellOBJ;
	public GameObject buttonOfSkinOBJ;

	//-------------------------------------------------------------
	// Sound관련..
	private SoundManager cp_soundManager;

	//-------------------------------------------------------------
	// 델리게이트 이벤수..
	public event Action<BaseLeaderDroneCard> WhenPushedLeaderDroneProfileButton;
	public event Action<BaseLeaderDroneCard> WhenPushedLeaderDroneSellButton;
	
	//-------------------------------------------------------------
	// Intialize..
	#region Intialize
	void Awake()
	{
		cp_atlasBoxManager = GameObject.FindGameObjectWithTag("AtlasBoxManager").GetComponent <AtlasBoxManager> ();

		//---------------------------------------------------------
		// Find Object..
		cp_soundManager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
	}
	
	void Start()
	{			
	}

	void Update()
	{
	}

	public void InitBaseLeaderDroneCard(DroneInfoData _leaderDroneData, int haveLeaderDroneCount)
	{
		// Both halves are first set to the owned state and then swapped if the slot is empty, so
		// no state is left over from an earlier call.
		leaderDroneData = _leaderDroneData;
		haveDroneCardOBJ.SetActive(true);
		emptyDroneCardOBJ.SetActive(false);


	    if (leaderDroneData == null)
		{
			haveDroneCardOBJ.SetActive(false);
			emptyDroneCardOBJ.SetActive(true);
			return;
		}

		BBDebug.Log("UUID : " + leaderDroneData.uuid);

		kindOfDrone = leaderDroneData.kindOfDrone;
			
        cp_atlasBoxManager.SetDroneProfileImage( kindOfDrone, _leaderDroneData.droneLevel, cp_profileSprite);

        // With one leader owned, the sell button hides and the skin button centres at x 0; with
        // two or more, sell shows and skin moves to x 37, keeping its y and z.
        if (haveLeaderDroneCount == 1)
		{
			buttonOfSellOBJ.SetActive(false);
			buttonOfSkinOBJ.transform.localPosition = new Vector3(0, buttonOfSkinOBJ.transform.localPosition.y, buttonOfSkinOBJ.transform.localPosition.z);

		}
		else
		{
			buttonOfSellOBJ.SetActive(true);
			buttonOfSkinOBJ.transform.localPosition = new Vector3(37, buttonOfSkinOBJ.transform.localPosition.y, buttonOfSkinOBJ.transform.localPosition.z);
		}
		
		// exp_now 150 with lvup_exp 100 gives 150, which passes the check below. A lvup_exp of 0
		// gives infinity, or NaN when exp_now is also 0, and NaN fails the >= 100 test.
		float progressPercent = (float)leaderDroneData.exp_now / (float)leaderDroneData.lvup_exp * 100f;
		
		if (progressPercent >= 100 && !FileDataManager.IsLastGradeLevel(leaderDroneData)) // 마지막 레벨이 아닐경우만..
		{
			upgradeButtonOBJ.SetActive(true);
		}
		else
		{
			upgradeButtonOBJ.SetActive(false);
		}
	}

	#endregion

	public void PushedSell()
	{
		cp_soundManager.effectButtonClick();
		
		if (WhenPushedLeaderDroneSellButton != null)
		{
			WhenPushedLeaderDroneSellButton(this);
		}
	}

	public void PushedSkin()
	{
		cp_soundManager.effectButtonClick();
		
		cp_BaseLayer.Window_Show_BuySkin(leaderDroneData);
	}
		
	//-------------------------------------------------------------
	public void PushedAdd()
	{
		cp_soundManager.effectButtonClick();

		// Reached from the empty card; it sends the player to the store layer.
		cp_BaseLayer.cp_lobbySceneManager.ChangeLayer(LobbySceneManager.StateOfLayer.StoreLayer);
	}
	public void PushedUpgrade()
	{
		cp_soundManager.effectButtonClick();

		// Upgrade raises the same event as the profile icon, so both open the leader info window
		// in BaseLayer.
		if (WhenPushedLeaderDroneProfileButton != null)
		{
			WhenPushedLeaderDroneProfileButton(this);
		}
	}
	
	public void PushedProfileIcon()
	{
		cp_soundManager.effectButtonClick();

		if (WhenPushedLeaderDroneProfileButton != null)
		{
			WhenPushedLeaderDroneProfileButton(this);
		}
	}

}
