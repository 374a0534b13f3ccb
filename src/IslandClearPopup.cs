/*
 * Reward popup for a cleared mission zone. Show records which zone was cleared and plays a
 * bouncing scale-in. Pressing close marks that zone's reward as received and grants one artifact
 * before hiding.
 */
using UnityEngine;

// 미션섬을 클리어한후 로비에 들어왔을때 한번 보여주는 보상 팝업. 닫을때 유물을 지급한다
public class IslandClearPopup : MonoBehaviour
{
	const int REWARD_ARTIFACT_COUNT = 1;

	public GameObject popupWindowOBJ;
	public PopupLayer cp_popupLayer;
	public GlobalConfig.MissionZoneKindOf kindOfClearMissionZone;

	BBActionManager cp_ActionManager;

	void Awake()
	{
		cp_ActionManager = BBActionManager.shared();
	}

	public void Show(GlobalConfig.MissionZoneKindOf _kindOfClearMissionZone)
	{
		// The zone is kept until close, because the reward is recorded against it at that point.
		kindOfClearMissionZone = _kindOfClearMissionZone;
		gameObject.SetActive(true);
		cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectPopupOpen();
		popupWindowOBJ.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		BBActionForTime action = cp_ActionManager.BBAction_ScaleTo(popupWindowOBJ, 0.4f, 0.0f, new Vector3(1.0f, 1.0f, 1.0f), Holoville.HOTween.EaseType.EaseOutBounce);
		action.RunAction();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void PushedCloseButton()
	{
		cp_popupLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick();
		BBDebug.Log("섬 클리어 보상 지급 : " + kindOfClearMissionZone);
		// The reward is saved only in this handler; calling Hide directly grants nothing.
		FileDataManager.SetMissionZoneClearRewardReceived(kindOfClearMissionZone);
		FileDataManager.AddArtifactCount(REWARD_ARTIFACT_COUNT);
		Hide();
	}
}
