/*
 * Shows a player's versus-player battle results in a pop-up and credits the gold reward.
 * InitPvpInfoWindow fills the labels, adds the reward to the lobby's top bar and shows a toast.
 * Show then activates the window and bounces the panel in, and the close button hides it. The
 * sound and action managers are cached once in Awake.
 */
using UnityEngine;

public class WindowPvpInfoPop : MonoBehaviour 
{
	public GameObject prefab_ToastMessage;

	public PVPLayer cp_pvpLayer;

	///////////////////////////////////////
	//pvp 정보 결과
	///////////////////////////////////////	
	public UILabel cp_labelOfRewardGold;   //받은 골드양 
	public UILabel cp_labelOfWinCount;	//승리 횟수
	public UILabel cp_labelOfLoseCount;	//패배 횟수
	public UILabel cp_labelOfPvpTotalCount;  //전투 횟수
	public GameObject panelOfPvpInfo;	//pvp정보 팝업창 오브젝트

	public int countOfRewardGold;		//팝업창 생성시에 전달받은 보상 골드

	private BBActionManager cp_ActionManager;
	private SoundManager	cp_soundManager;
	
	/////////////////////////////////////
	
	void Awake()
	{
		this.cp_ActionManager = BBActionManager.shared();
		// Needs an object tagged SoundManager in the scene, or this line throws when the window
		// first wakes.
		this.cp_soundManager  = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
	}
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
	
	}

	//pvp정보창내에 전투 결과를 보여준다.
	public void InitPvpInfoWindow
	(
		int winCount, 
		int loseCount,
		int _rewardGold,
		int rewardExp
	)

	
	{
		this.countOfRewardGold = _rewardGold;
		
		// Total fights is derived rather than passed in, e.g. 3 wins and 2 losses show 5.
		cp_labelOfPvpTotalCount.text = (winCount + loseCount).ToString();
		cp_labelOfWinCount.text 	 = winCount.ToString();
		cp_labelOfLoseCount.text     = loseCount.ToString();
		cp_labelOfRewardGold.text    = this.countOfRewardGold.ToString();
		
		//로비씬내에 존재하는 TopInterfaceLayer에 가서 증가된 골드 액수만큼 표시되고 있는 골드 액수에 추가한다.
		cp_pvpLayer.cp_lobbySceneManager.cp_topInterfaceLayer.AddGolds(this.countOfRewardGold);
		
		//토스트메시지 출력
		BBUtilManager.ShowToastMessage(TextLocalManager.GetText("GetGold")+this.countOfRewardGold.ToString());
		
		
		//플레이어가 선택한 방어팀의 리더드론 데이터를 가져온다.
		PlayerInfoData   playerInfoData  = FileDataManager.GetPlayerUserInfoData();
		DroneInfoData 	 leaderDroneData = FileDataManager.GetLeaderDroneDataWithUUID(playerInfoData.uuidOfSelectedDefenseLeaderDrone);
		
		BBDebug.Log("방어팀에 지정되어져있는 리더드론의 경험치를증가시켜준다");
		BBDebug.Log("얻은경험치 : "+rewardExp);
		
	}

	
	//보상에 대한 결과 보여주기 창 보여주기
	public void Show()
	{
		// Activating first means that on the first opening Awake has already cached the managers
		// before they are used below.
		this.gameObject.SetActive(true);

		cp_soundManager.effectPopupOpen();


		// Reset to half size on every opening so the bounce to full size replays from the same
		// start.
		panelOfPvpInfo.transform.localScale = new Vector3(0.5f,0.5f,1.0f);
		
		BBActionForTime scaleUp = cp_ActionManager.BBAction_ScaleTo(panelOfPvpInfo,0.40f,0.0f,new Vector3(1.0f,1.0f,1.0f),Holoville.HOTween.EaseType.EaseOutBounce); 
		scaleUp.RunAction();
	}
	
	//pvp정보창 감추기
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	//확인버튼 눌렀을때
	public void PushedCloseButton()
	{
		cp_soundManager.effectButtonClick();
		Hide();	
	}

}
