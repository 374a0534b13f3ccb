/*
 * Game-over window. Show slides it up from below with a bounce. Retry spends one oil and reloads
 * the game scene through TransitionSceneShared, or opens the oil-empty popup when there is no oil
 * left. Go-lobby moves to the lobby scene. Awake looks up the tagged sound and game managers that
 * the handlers use.
 */
using UnityEngine;
using Holoville.HOTween;

// 미션 실패 창 : 재도전 또는 로비로
public class MissionFailWnd : MonoBehaviour {
	
	private BBActionManager			cp_actionManager;
	private SoundManager			cp_soundManager;
	private GameManager				cp_gameManager;
	
	
	void Awake () {
		cp_actionManager		= BBActionManager.shared();
		cp_soundManager			= GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
		cp_gameManager			= GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}
	
	
	public void Show()
	{
		// The window starts 650 units below the center at z -10, then moves to the origin over 0.4
		// seconds.
		gameObject.transform.localPosition = new Vector3(0, -650, -10);
		gameObject.SetActive(true);
		
		BBActionForTime BBAction = cp_actionManager.BBAction_MoveTo(gameObject, 0.4f, 0, new Vector3(0,0,0), EaseType.EaseOutBounce);
		BBAction.RunAction();
	}
	
	
	// 재도전 : 오일 1개를 쓰고 게임씬을 다시 로드, 오일이 없으면 오일부족 팝업
	public void PushedRetry()
	{
		cp_soundManager.effectButtonClick();
		
		// The check comes before SpendOil, so no retry starts once the count is zero or less.
		if( FileDataManager.GetOilCount() <= 0 ) {
			cp_gameManager.cp_popupManagerForGameScene.ShowOilEmptyPopup();
			return;
		}
		
		cp_gameManager.SpendOil();
		TransitionSceneShared.shared().NextSceneGo(GlobalConfig.SceneKindOf.GameScene, GlobalConfig.SceneKindOf.GameScene, TransitionSceneShared.SceneTraceKindOf.FromGameSceneToGameScne_Retry);
	}
	
	
	// 로비로 돌아간다
	public void PushedGoLobby()
	{
		cp_soundManager.effectButtonClick();
		TransitionSceneShared.shared().NextSceneGo(GlobalConfig.SceneKindOf.GameScene, GlobalConfig.SceneKindOf.LobbyScene, TransitionSceneShared.SceneTraceKindOf.FromGameSceneToLobby_GameOver);
	}
}
