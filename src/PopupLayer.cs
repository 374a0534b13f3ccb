/*
 * Holds references, set in the Inspector, to the lobby's popup and tutorial windows, and opens
 * them on request. Most methods just call Show on one window. The three lack popups are each given
 * a follow-up opener: confirming lack of gold leads to the battery exchange window, lack of
 * battery to the in-app window, and lack of oil to the battery-to-oil window.
 */
using UnityEngine;

// 로비씬의 팝업창들을 모아서 관리한다
public class PopupLayer : MonoBehaviour
{
	public enum KindOfPopupWindow
	{
		UpdatePopup,
		FacebookPopup,
		BatteryExchangePopup,
	}

	public LobbySceneManager cp_lobbySceneManager;

	// 팝업창
	public BatteryExchangePopup cp_batteryExchangePopup;
	public BatteryExchangeToOilPop cp_batteryExchangeToOilPop;
	public FacebookPopup cp_facebookPopup;
	public InAppPopup cp_inAppPopup;
	/// <summary>
	/// Three separate LackPopup instances share this type, and each is shown below with a different
	/// follow-up action.
	/// </summary>
	public LackPopup cp_lackOfGoldPopup;
	public LackPopup cp_lackOfBatteryPopup;
	public LackPopup cp_lackOfOilPopup;
	public WindowReceiveReqHelpMission cp_windowReceiveReqHelpMission;
	public WindowPopHelpSuccess cp_windowPopHelpSuccess;
	public WindowPopHelpFail cp_windowPopHelpFail;
	public BackupPopup cp_backupPopup;
	public IslandClearPopup cp_islandClearPopup;

	// 튜토리얼
	public TutorialPopup cp_tutoBase;
	public TutorialPopup cp_tutoTeamEdit;
	public TutorialPopup cp_tutoMissionIslandBase;
	public TutorialPopup cp_tutoMissionListZoom;
	public TutorialPopup cp_turoMissionInfoWnd;

	public void ShowBatteryExchangePopupWindow()
	{
		cp_batteryExchangePopup.Show();
	}

	public void ShowBatteryExchangeToOilWindow()
	{
		cp_batteryExchangeToOilPop.Show();
	}

	public void ShowFacebookPopupWindow()
	{
		cp_facebookPopup.Show();
	}

	public void ShowInAppPopupWindow()
	{
		cp_inAppPopup.Show();
	}

	// 부족 팝업에서 확인을 누르면 채울수 있는 창으로 보낸다
	public void ShowLackOfGoldPopupWindow()
	{
		// ShowBatteryExchangePopupWindow is passed as a delegate here rather than called now.
		cp_lackOfGoldPopup.Show(ShowBatteryExchangePopupWindow);
	}

	public void ShowLackOfBatteryPopupWindow()
	{
		cp_lackOfBatteryPopup.Show(ShowInAppPopupWindow);
	}

	public void ShowLackOfOilPopupWindow()
	{
		cp_lackOfOilPopup.Show(ShowBatteryExchangeToOilWindow);
	}

	public void ShowHelpReceivePopup()
	{
		cp_windowReceiveReqHelpMission.Show();
	}

	/// <summary>
	/// The push data is not read, so the same help-request window opens as in ShowHelpReceivePopup.
	/// </summary>
	public void ShowHelpRequestReceivePopupForPushAlarm(PushAlarmManager.PushAlarmData _pushData)
	{
		BBDebug.Log("푸시알람으로 도움요청을 받았다");
		cp_windowReceiveReqHelpMission.Show();
	}

	public void ShowHelpSuccessPop()
	{
		cp_windowPopHelpSuccess.Show();
	}

	public void ShowHelpFailPop()
	{
		cp_windowPopHelpFail.Show();
	}

	public void ShowBackupPopup(string _myID, string _myName)
	{
		cp_backupPopup.Show(_myID, _myName);
	}
}
