/*
 * Runs the confirmation popup for selling one drone. A caller first fills it with
 * InitSellLeaderDroneWindow or InitSellDroneWindow, then calls Show, and the player either closes
 * it or presses OK. The init methods record through isLeaderDrone which drone field is live, and
 * copy that drone's sell_price into sellPrice and the price label. PushedOK branches on that flag:
 * it adds sellPrice as gold, removes the drone from saved data, rebuilds the matching card pages
 * on BaseLayer, shows a toast and hides the popup. Awake must have run before either init method,
 * because both use the atlas manager it finds by tag.
 */
using UnityEngine;

public class WindowSellPopup : MonoBehaviour
{
	public GameObject panelOfSellWindowOBJ;
	public UISprite cp_profileSprite;
	public UILabel cp_labelOfSellPrice;
	public GameObject prefab_toastMessagePopup;
	
	//-------------------------------------------------------
	// 판매할 드론
	//-------------------------------------------------------
	public bool isLeaderDrone;
	public GlobalConfig.DroneKindOf kindOfDrone;
	public DroneInfoData leaderDroneData;
	public DroneInfoData droneData;
	
	
	/// <summary>
	/// Copied from the drone's sell_price at init time, so the gold added in PushedOK is the same
	/// number the price label shows.
	/// </summary>
	public int sellPrice;
	
	
	private BBActionManager	cp_ActionManager;
	private AtlasBoxManager	cp_atlasBoxManager;
	
	/// <summary>
	/// Used to reach the lobby's sound manager and top gold bar, and to rebuild the card pages
	/// after a sale.
	/// </summary>
	private BaseLayer cp_baseLayer;

	void Awake()
	{
		cp_ActionManager		= BBActionManager.shared();
		cp_atlasBoxManager		= GameObject.FindGameObjectWithTag("AtlasBoxManager").GetComponent<AtlasBoxManager>();
		cp_baseLayer			= GameObject.FindGameObjectWithTag("BaseLayer").GetComponent<BaseLayer>();
	}
	
	void Start()
	{
	}
	
	void Update ()
	{
	}
	
	
	public void InitSellLeaderDroneWindow( DroneInfoData _leaderDroneData )
	{
		isLeaderDrone  = true;
		leaderDroneData = _leaderDroneData;
		kindOfDrone = leaderDroneData.kindOfDrone;
		
		cp_atlasBoxManager.SetDroneProfileImage( 
		                                        leaderDroneData.kindOfDrone,
		                                        leaderDroneData.droneLevel,
		                                        cp_profileSprite );
		
		sellPrice = leaderDroneData.sell_price;
		cp_labelOfSellPrice.text = sellPrice.ToString();
		
	}
	public void InitSellDroneWindow( DroneInfoData _droneData )
	{
		isLeaderDrone  = false;
		droneData = _droneData;
		kindOfDrone = droneData.kindOfDrone;
		
		cp_atlasBoxManager.SetDroneProfileImage( 
		                                        droneData.kindOfDrone,
		                                        droneData.droneLevel,
		                                        cp_profileSprite );
		
		sellPrice = droneData.sell_price;
		cp_labelOfSellPrice.text = sellPrice.ToString();
	}
	
	
	public void Show()
	{
		this.gameObject.SetActive(true);
		cp_baseLayer.cp_lobbySceneManager.cp_soundManager.effectPopupOpen();
		
		// Resets the panel to half size so the 0.4 second bounce below grows it back to full size
		// on every open. Without the reset, a second Show would animate from scale 1 to 1 and show
		// no effect.
		panelOfSellWindowOBJ.transform.localScale = new Vector3(0.5f,0.5f,1);
		
		BBActionForTime action = cp_ActionManager.BBAction_ScaleTo(panelOfSellWindowOBJ,		0.4f,	0,	new Vector3(1,1,1),	Holoville.HOTween.EaseType.EaseOutBounce );
		
		action.RunAction();
	}
	
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}
	
	
	
	public void PushedCloseButton()
	{
		cp_baseLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		
		Hide();
	}
	
	
	
	
	public void PushedOK()
	{
		cp_baseLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		
		//-------------------------------------------------------------
		// 리더드론 인경우 
		//-------------------------------------------------------------
		if( isLeaderDrone == true )
		{
			// Flags the change on BaseLayer before any saved data is edited, in both branches.
			cp_baseLayer.isChangeInfo = true;
			
			//-----------------------------------
			// 골드 획득
			//-----------------------------------
			cp_baseLayer.cp_lobbySceneManager.cp_topInterfaceLayer.AddGolds(sellPrice);
			
			//-----------------------------------
			// File data
			//-----------------------------------
			PlayerInfoData playerData = FileDataManager.GetPlayerUserInfoData();
			//-------------------------------------------
			// 해당 드론리더 데이터 삭제
			//-------------------------------------------
			FileDataManager.RemoveHaveLeaderDroneDataWithUUID(leaderDroneData.uuid);
			//-------------------------------------------
			// 삭제하는 리더드론이 지정되어있는 리더드론인경우
			//-------------------------------------------
			if( leaderDroneData.uuid == playerData.uuidOfSelectedAttakLeaderDrone )
			{
				BBDebug.Log("삭제하는 리더드론이 나의공격팀리더드론인경우");
				BBDebug.Log("소유한 리더드론중 가장앞에것으로 다시지정해준다");
				
								
				// 소유한 리더드론 리턴
				System.Collections.Generic.List<DroneInfoData> haveLeaderDrones = FileDataManager.GetHaveLeaderDroneInfoAll_FormLeaderDroneData();
				
				// haveLeaderDrones is fetched after RemoveHaveLeaderDroneDataWithUUID has run, so entry 0 is the
				// first leader drone still owned and becomes the new attack leader.
				DroneInfoData firstDroneInfoData = haveLeaderDrones[0];
				
				FileDataManager.AttackTeamEdit_EquipLeaderDrone(firstDroneInfoData.uuid,true);
			}
			// This is a separate if rather than an else-if, so a leader selected for both attack
			// and defense gets both slots reassigned.
			if( leaderDroneData.uuid == playerData.uuidOfSelectedDefenseLeaderDrone )
			{
				BBDebug.Log("삭제하는 리더드론이 나의방어팀리더드론인경우");
				BBDebug.Log("소유한 리더드론중 가장앞에것으로 다시지정해준다");
				
				// 소유한 리더드론 리턴
				System.Collections.Generic.List<DroneInfoData> haveLeaderDrones = FileDataManager.GetHaveLeaderDroneInfoAll_FormLeaderDroneData();
				
				DroneInfoData firstDroneInfoData = haveLeaderDrones[0];
				
				FileDataManager.DefenseTeamEdit_EquipLeaderDrone(firstDroneInfoData.uuid,true);
			}
			
			//------------------------
			// 리더드론 카드 페이지들 다시 세팅해준다
			//------------------------
			cp_baseLayer.SettingBaseLeaderDroneCards();
			
			
			
			
			//--------------------
			// 판매 성공 팝업
			//--------------------
			BBUtilManager.ShowToastMessage( TextLocalManager.GetText("SellDroneComplete") );			
			
			// 닫기
			Hide();
		}
		//-------------------------------------------------------------
		// 일반 드론 인경우 
		//-------------------------------------------------------------
		else
		{
			// Unequips the drone from the attack team, and from the defense team when it holds it, before
			// its data is removed. The card pages are rebuilt only after the removal, so the sold card no longer appears.
			cp_baseLayer.isChangeInfo = true;
			//-----------------------------------
			// 착용되어있으면 해제시킨다.
			//-----------------------------------
			FileDataManager.AttackTeamEdit_UnEquipDrone(droneData.uuid,true);
			if( droneData.uuid == FileDataManager.GetPlayerUserInfoData().uuidOfDefenseTeamDrone ) FileDataManager.DefenseTeamEdit_UnEquipDrone(true);
			
			
			//-------------------------------------------
			// 해당 드론 데이터 삭제
			//-------------------------------------------
			FileDataManager.RemoveHaveDroneDataWithUUID(droneData.uuid);
			
			//-----------------------------------
			// 드론카드 페이지들 세팅해준다
			//-----------------------------------
			cp_baseLayer.SettingBaseDroneCardPages();
			
			//-----------------------------------
			// 골드 획득
			//-----------------------------------
			cp_baseLayer.cp_lobbySceneManager.cp_topInterfaceLayer.AddGolds(sellPrice);
			//--------------------
			// 판매 성공 팝업
			//--------------------
			BBUtilManager.ShowToastMessage( TextLocalManager.GetText("SellDroneComplete") );			
			
			// 닫기
			Hide();
		}
		
		
	}
	
}
