/*
 * Lets the player spend one battery to reset the scouting count in the versus-player lobby. The OK
 * button reads the top bar's battery count and either opens the lack-of-battery pop-up or goes on.
 * When it goes on, it spends one battery, stores a remaining count of 5, refreshes the pvp layer's
 * count and user list, and closes. Show and Hide work like the results window, bouncing the panel
 * in from half size.
 */
using UnityEngine;

public class WindowUsePatrolPop : MonoBehaviour 
{
	public GameObject prefab_toastMessage;
	public GameObject panelOfUsePatrolOBJ;	//정찰창 오브젝트
	public PVPLayer	  cp_pvpLayer;

	private SoundManager 		cp_soundManager;
	private BBActionManager 	cp_ActionManager;
	
	/////////////////////////////////////
	
	void Awake()
	{
		this.cp_ActionManager = BBActionManager.shared();
		this.cp_soundManager  = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
	}
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
	
	}

	//정찰횟수 보여주기 창 보여주기
	public void Show()
	{
		this.gameObject.SetActive(true);

		cp_soundManager.effectPopupOpen();
		panelOfUsePatrolOBJ.transform.localScale = new Vector3(0.5f,0.5f,1.0f);
		
		BBActionForTime scaleUp = cp_ActionManager.BBAction_ScaleTo(panelOfUsePatrolOBJ,0.40f,0.0f,new Vector3(1.0f,1.0f,1.0f),Holoville.HOTween.EaseType.EaseOutBounce); 
		scaleUp.RunAction();		
	}
	
	//정찰창 감추기
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	//정찰횟수창에서 확인버튼 눌렀을때
	public void pushedOKButton()
	{
		cp_soundManager.effectReconButtonClick();
		
		//배터리 갯수 체크
		int remainTotalBatteryCount = cp_pvpLayer.cp_lobbySceneManager.cp_topInterfaceLayer.GetBatteryCount();
		
		// Returning here leaves both the battery count and the scouting count unchanged and keeps
		// this window open.
		if(remainTotalBatteryCount == 0)		//남은 배터리가 하나도 없다면
		{
			cp_pvpLayer.cp_lobbySceneManager.cp_popupLayer.ShowLackOfBatteryPopupWindow();
		
			return;
		}
		
		//배터리 한개 사용
		cp_pvpLayer.cp_lobbySceneManager.cp_topInterfaceLayer.SpendBattery(1, true);
		
		//정찰횟수 남은 카운트 갱신
		FileDataManager.SetPatrolRemainCount(5);
		
		//현재 남아있는 pvp 정찰횟수 갱신한다.
		cp_pvpLayer.ResetCurrentRemainPatrolCount();
		
		cp_pvpLayer.ShowAllPVPUserInfoList();
		
		//정찰횟수 리셋되었다는 토스트메시지
		BBUtilManager.ShowToastMessage(TextLocalManager.GetText("PatrolEnabled"));
		
		//정찰창을 감춘다.
		Hide();	
	}
	
	//정찰창을 감춘다.
	public void PushedCloseButton()
	{
		cp_soundManager.effectButtonClick();
		Hide();	
	}
}
