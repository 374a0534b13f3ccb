/*
 * One slot in the drone grid. InitBaseDroneCard either blanks the slot when given null, or shows
 * the drone's profile image and sell button, and shows the upgrade button only when the drone has
 * enough experience and is not at its last grade. A profile or sell press plays a click sound and
 * raises an event that carries the card itself, so the listener reads droneData and kindOfDrone
 * from the sender.
 */
using UnityEngine;
using System;

public class BaseDroneCard : MonoBehaviour
{
	public UISprite cp_profileSprite;
	private SoundManager cp_soundManager;

	public GameObject buttonOfSellOBJ;
	public GameObject buttonOfUpgradeOBJ;
	
		
	//-------------------------------------------------------------
	// 스텟들..
	//-------------------------------------------------------------
	public string uuid;
	public GlobalConfig.DroneKindOf kindOfDrone;
	public DroneInfoData droneData;

	//-------------------------------------------------------------
	// Params..
	//-------------------------------------------------------------
	public event Action<BaseDroneCard> WhenPushedDroneProfileButton;
	public event Action<BaseDroneCard> WhenPushedDroneSellButton;
	
	//-------------------------------------------------------------
	// Intialize..
	//-------------------------------------------------------------
	void Awake()
	{		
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
		
	//-------------------------------------------------------------
	public void InitBaseDroneCard(DroneInfoData _droneDataInfo)
	{
		// droneData is stored before the null check, so an emptied slot also drops the drone it
		// showed before; uuid and kindOfDrone keep their old values in that case.
		droneData = _droneDataInfo;

		if (_droneDataInfo == null)
		{
			cp_profileSprite.gameObject.SetActive(false); // 프로필 스프라이트 삭제..
			buttonOfSellOBJ.SetActive(false);
			buttonOfUpgradeOBJ.SetActive(false);

			return;
		}

		kindOfDrone = _droneDataInfo.kindOfDrone;
		cp_profileSprite.gameObject.SetActive(true);
		buttonOfSellOBJ.SetActive(true);
		
		//---------------------------------------------------------
		GameObject atlasBoxManagerOBJ = GameObject.FindGameObjectWithTag("AtlasBoxManager");
		AtlasBoxManager atlasBoxManager = atlasBoxManagerOBJ.GetComponent<AtlasBoxManager>();
		
		uuid = _droneDataInfo.uuid;

		atlasBoxManager.SetDroneProfileImage( kindOfDrone, _droneDataInfo.droneLevel, cp_profileSprite);
		
		// The upgrade button appears only when exp_now has reached lvup_exp (120 of 100 shows it,
		// 99 of 100 hides it) and the drone is not at its last grade.
		if (_droneDataInfo.exp_now >= _droneDataInfo.lvup_exp && !FileDataManager.IsLastGradeLevel(_droneDataInfo)) // 마지막 레벨이 아닐경우만..
		{
			buttonOfUpgradeOBJ.SetActive(true);
		}
		else
		{
			buttonOfUpgradeOBJ.SetActive(false);
		}

	}

	public void PushedProfile()
	{
		cp_soundManager.effectButtonClick();

		if (WhenPushedDroneProfileButton != null)
		{
			WhenPushedDroneProfileButton(this);
		}
	}

	public void PushedSell()
	{
		cp_soundManager.effectButtonClick();

		if (WhenPushedDroneSellButton != null)
		{
			WhenPushedDroneSellButton(this);
		}
	}

		
}
