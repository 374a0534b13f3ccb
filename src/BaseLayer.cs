/*
 * Drives the base screen. Show records the layer it came from, runs a one-time tutorial, and
 * rebuilds the leader cards and the paged drone grid; Hide saves through HttpsManager only when
 * isChangeInfo is set. Card presses reach this layer through events it subscribes to. Each handler
 * opens one of four popups, which are loaded from Resources on first use and then reused. Drone
 * pages are destroyed and created again on every Show.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseLayer : MonoBehaviour
{

    public GameObject prefab_baseDronePage;
	public GameObject prefab_ToastMessagePopup;
		
	//////////////////////////////////////////////////////////////////////---------------
	// 컴퍼런트..
	public LobbySceneManager cp_lobbySceneManager;
	
	
	//////////////////////////////////////////////////////////////////////---------------
	// 화면과 관련된 오브젝트들..
	//0. 패널..
	public GameObject panelOfBase;

	
	//1. 리더 드론..
	public BaseLeaderDroneCard[] arrayOfLeaderDroneCards;
		
	//2. 최대 32개의 일반 드론이 생성이 가능하다..		
	public GameObject centerOfChildForBaseDroneCardPage;
	/// <summary>
	/// Pages currently instantiated under centerOfChildForBaseDroneCardPage;
	/// SettingBaseDroneCardPages destroys them and refills the list.
	/// </summary>
	private List<BaseDroneCardPage> arrayOfBaseDroneCardPage = new List<BaseDroneCardPage>();
		
	public UIDraggablePanel cp_draggablePanelOfBaseDroneCardPage;



	//////////////////////////////////////////////////////////////////////---------------
	// Popup들..
	private HttpsManager cp_httpsManager;
	
	/// <summary>
	/// These popups start null; the Window_Show_ methods create them on first use as children of
	/// this layer and keep them for reuse.
	/// </summary>
	private WindowBaseDroneInfo cp_windowBaseDroneInfo;
	private WindowBaseLeaderDroneInfo cp_windowBaseLeaderDroneInfo;
	private WindowSellPopup cp_windowSellPopup;
	private WindowBuySkin cp_windowBuySkin;
	
		
	//////////////////////////////////////////////////////////////////////---------------
	// 상태를 저장..
	public LobbySceneManager.StateOfLayer previousLayer;
	/// <summary>
	/// Cleared by Show; if it is set when Hide runs, Hide calls SaveMyInfos and clears it again.
	/// </summary>
	public bool isChangeInfo;
	
	
	//--------------------------------------------
	// Intialize..
	#region Intialize	
	void OnEnable()
	{
	}
		
	private void Awake()
		{			
		//-----------------------------------------------------------
		// main 에 있는 Compoent 접근..
		cp_lobbySceneManager = GameObject.FindGameObjectWithTag("LobbySceneManager").GetComponent<LobbySceneManager>();
		cp_httpsManager = GameObject.FindGameObjectWithTag("HttpsManager").GetComponent<HttpsManager>();
		}
		
		void Start()
		{
			if (MyShared.shared().is_iPhone5)
			{
				// Moves the whole layer up 62 units on devices flagged is_iPhone5; Start runs once
				// per object, so the offset is applied only once.
				this.transform.Translate(new Vector3(0, 62, 0));
			}
		}

	void Update()
	{
	}
	
    public void SettingBaseLeaderDroneCards()
    {
        List<DroneInfoData> haveLeaderDroneInfoAll = FileDataManager.GetHaveLeaderDroneInfoAll_FormLeaderDroneData();

        for (int i = 0; i < arrayOfLeaderDroneCards.Length; i++)
        {
            if (i < haveLeaderDroneInfoAll.Count)
            {
                DroneInfoData targetDroneInfo = haveLeaderDroneInfoAll[i];

                BaseLeaderDroneCard targetCard = arrayOfLeaderDroneCards[i];
				// Removing before adding keeps exactly one subscription per card, even though this
				// runs on every Show; removing a handler that was never added does nothing.
				targetCard.WhenPushedLeaderDroneProfileButton -= Event_WhenPushedBaseLeaderDroneProfileButton; // delegate remove..
		 		targetCard.WhenPushedLeaderDroneProfileButton += Event_WhenPushedBaseLeaderDroneProfileButton; // delegate add..
				
				targetCard.WhenPushedLeaderDroneSellButton -= Event_WhenPushedBaseLeaderDroneSellButton; // delegate remove..
		 		targetCard.WhenPushedLeaderDroneSellButton += Event_WhenPushedBaseLeaderDroneSellButton; // delegate add..
				
                // The owned count is passed so the card can hide its sell button when only one
                // leader is owned.
                targetCard.InitBaseLeaderDroneCard(targetDroneInfo, haveLeaderDroneInfoAll.Count);
            }
            else
            {
                // Slots beyond the owned leaders get null, which switches the card to its empty
                // state.
                BaseLeaderDroneCard targetCard = arrayOfLeaderDroneCards[i];
                targetCard.InitBaseLeaderDroneCard(null, haveLeaderDroneInfoAll.Count);
            }
        }
    }

    public void SettingBaseDroneCardPages() // 스테테이지 완료시마다 새로 생성해준다..
    {
        //-------------------------------------------------------------------
        // 기존에 만든 페이지들 제거..
        foreach (BaseDroneCardPage baseDroneCardPage in arrayOfBaseDroneCardPage)
        {
            // Destroy takes effect at the end of the frame, so the old pages still exist while the
            // new ones are being created.
            Destroy(baseDroneCardPage.gameObject);
        }
        
        arrayOfBaseDroneCardPage.Clear();

        cp_draggablePanelOfBaseDroneCardPage.ResetPosition();

        //-------------------------------------------------------------------
        List<DroneInfoData> haveDroneInfoAll = FileDataManager.GetHaveDroneInfoAll_FormDroneData();
        int createCardCount = haveDroneInfoAll.Count;
        BBDebug.Log("소유하고있는 일반드론의 갯수 :" + createCardCount);

		// Ceiling division by eight: 8 drones give 1 page, 9 give 2, 17 give 3. With 0 drones, (0
		// - 1) / 8 truncates to 0, giving 1, so one empty page is still built.
		int createPageCount = (createCardCount - 1)/8 + 1;
		BBDebug.Log("생성할 페이지갯수 :" + createPageCount);
        
		for (int i = 0; i < createPageCount; i++)
		{			
            GameObject obj = Instantiate(prefab_baseDronePage) as GameObject;
			obj.transform.parent = centerOfChildForBaseDroneCardPage.transform;
			// Pages sit 640 units apart along x, with the first centred at 320, so each page
			// starts where the previous one ends.
			obj.transform.localPosition = new Vector3((i * 640) + 320, 372, -1);
			
            BaseDroneCardPage cardPage = obj.GetComponent<BaseDroneCardPage>();
            foreach (BaseDroneCard card in cardPage.arrayOfBaseDroneCards)
            {
                card.WhenPushedDroneProfileButton -= Event_WhenPushedBaseDroneProfileButton; // delegate remove..
                card.WhenPushedDroneProfileButton += Event_WhenPushedBaseDroneProfileButton; // delegate add..
				
				card.WhenPushedDroneSellButton -= Event_WhenPushedBaseDroneSellButton; // delegate remove..
                card.WhenPushedDroneSellButton += Event_WhenPushedBaseDroneSellButton; // delegate add..
            }
            // Pages are numbered from 1, which the offset formula in BaseDroneCardPage relies on.
            cardPage.InitBaseDroneCardPage(i + 1);

            arrayOfBaseDroneCardPage.Add(cardPage);            
		}
	}
	
	//--------------------------------------------
	// 화면 이동..
	public void Show(LobbySceneManager.StateOfLayer _previousLayer)
	{					
		// Passing None keeps the previously stored layer instead of overwriting it.
		if (_previousLayer != LobbySceneManager.StateOfLayer.None)
		{
			previousLayer = _previousLayer; // 현재 레이어 상태 저장..		
		}

		isChangeInfo = false;
		
		this.gameObject.SetActive(true);
		
		//-----------------------------------------------------------
		// 튜토리얼..
		if (!FileDataManager.GetHaveBeenSeeUITutorialBase())
		{
			cp_lobbySceneManager.cp_popupLayer.cp_tutoBase.Show();
			FileDataManager.SetUITutorialBase();
		}
		
        // Both card sets are rebuilt on every Show, so changes made since the last visit appear.
        SettingBaseLeaderDroneCards();
        SettingBaseDroneCardPages();		
	}
	public void Hide()
	{		    
		if (isChangeInfo)
		{	        
	        cp_httpsManager.SaveMyInfos(null);
			isChangeInfo = false;
		}
		
		this.gameObject.SetActive(false);
	}

	public void PushedBackButton() // 스테이지 선택 창으로 넘어간다..
	{
		cp_lobbySceneManager.cp_soundManager.effectButtonClick();

		cp_lobbySceneManager.currentLayerState = LobbySceneManager.StateOfLayer.None;
		cp_lobbySceneManager.ChangeLayer(LobbySceneManager.StateOfLayer.MissionLayer);

	}

    void Event_WhenPushedBaseDroneProfileButton(BaseDroneCard _baseDroneCard) // 드론 프로필 버튼 누르면 나오는 드론 정보창 띄움..
    {
		BBDebug.Log("BASE DRONE  CARD PROFILE 버튼을 눌렀을때... : " + _baseDroneCard.kindOfDrone );
	
		// The window is created or shown first so that cp_windowBaseDroneInfo is not null when it
		// is filled with the card's data.
		Window_Show_BaseDroneInfo();
		
		cp_windowBaseDroneInfo.InitBaseDroneWindow(_baseDroneCard.droneData);
	}

    void Event_WhenPushedBaseLeaderDroneProfileButton(BaseLeaderDroneCard _baseLeaderDroneCard) // 드론 프로필 버튼 누르면 나오는 드론 정보창 띄움..
    {
		BBDebug.Log("BASE LEADER DRONE  CARD PROFILE 버튼을 눌렀을때... : " + _baseLeaderDroneCard.kindOfDrone );

		//------------------------------------------------------------
		// STATS에 있는 정보창 띄운다..
		Window_Show_BaseLeaderDroneInfo();
		
		cp_windowBaseLeaderDroneInfo.InitBaseLeaderDroneWindow( _baseLeaderDroneCard.leaderDroneData);
	}
			
	void Event_WhenPushedBaseLeaderDroneSellButton(BaseLeaderDroneCard _baseLeaderDroneCard) // 팔기 버튼을 누르면 ,
	{
		BBDebug.Log("BASE LEADER DRONE  CARD SELL  버튼을 눌렀을때... : " + _baseLeaderDroneCard.kindOfDrone );

		Window_Show_SellPop();
		
		// Leader and normal drones share one sell popup; the Init method called here decides which
		// kind it sells.
		cp_windowSellPopup.InitSellLeaderDroneWindow( _baseLeaderDroneCard.leaderDroneData); // 팔기 팝업창을 띄운다..
	}
	
	void Event_WhenPushedBaseDroneSellButton(BaseDroneCard _baseDroneCard) // 팔기 버튼을 누르면 ,
	{
		BBDebug.Log("BASE  DRONE  CARD SELL  버튼을 눌렀을때... : " + _baseDroneCard.kindOfDrone );
	
		Window_Show_SellPop();
		
		cp_windowSellPopup.InitSellDroneWindow( _baseDroneCard.droneData); // 팔기 팝업창을 띄운다..
	}

	public void Window_Show_BaseLeaderDroneInfo()
	{				
		// Loaded from Resources and instantiated only on the first call; later calls reuse the
		// cached component.
		if (cp_windowBaseLeaderDroneInfo == null)
		{
			GameObject obj = Instantiate(Resources.Load("Prefabs/Layers/BaseLayer/WindowBaseLeaderDroneInfo/WindowBaseLeaderDroneInfo(@)"))as GameObject;
			obj.transform.parent = this.gameObject.transform;
			obj.transform.localPosition = new Vector3(0, 50, -20);
			cp_windowBaseLeaderDroneInfo = obj.GetComponent<WindowBaseLeaderDroneInfo>();
		}
		
		cp_windowBaseLeaderDroneInfo.Show();
	}
	
	/// <summary>
	/// Public because leader cards call it directly through their cp_BaseLayer reference rather
	/// than through an event.
	/// </summary>
	public void Window_Show_BuySkin(DroneInfoData _leaderDroneData)
	{				
		if (cp_windowBuySkin == null)
		{
			GameObject obj = Instantiate(Resources.Load("Prefabs/Layers/BaseLayer/WindowBuySkin/WindowBuySkin(@)"))as GameObject;
			obj.transform.parent = this.gameObject.transform;
			obj.transform.localPosition = new Vector3(0, 0, -5);
			cp_windowBuySkin = obj.GetComponent<WindowBuySkin>();
		}
		
		// Unlike the other popups, this one receives its data through Show itself.
		cp_windowBuySkin.Show(_leaderDroneData);
	}
	
	public void Window_Show_BaseDroneInfo()
	{				
		if (cp_windowBaseDroneInfo == null)
		{
			GameObject obj = Instantiate(Resources.Load("Prefabs/Layers/BaseLayer/WindowBaseDroneInfo/WindowBaseDroneInfo(@)"))as GameObject;
			obj.transform.parent = this.gameObject.transform;
			obj.transform.localPosition = new Vector3(0, 50, -20);
			cp_windowBaseDroneInfo = obj.GetComponent<WindowBaseDroneInfo>();
		}
		
		cp_windowBaseDroneInfo.Show();
	}
			
	public void Window_Show_SellPop()
	{				
		if (cp_windowSellPopup == null)
		{
			GameObject obj = Instantiate(Resources.Load("Prefabs/Layers/BaseLayer/WindowSellPopup/WindowSellPopup(@)"))as GameObject;
			obj.transform.parent = this.gameObject.transform;
			obj.transform.localPosition = new Vector3(0, 0, -20);
			cp_windowSellPopup = obj.GetComponent<WindowSellPopup>();
		}
		cp_windowSellPopup.Show();
	}
				
			
	#endregion
}
