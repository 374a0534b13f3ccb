/*
 * Shows and hides a lobby tutorial panel by toggling its GameObject. Closing raises, in a fixed
 * order, whichever of the three close events have subscribers, and then hides the panel.
 */
using UnityEngine;

// 로비의 튜토리얼 팝업. 닫을때 이벤트를 알려주고 감춘다
public class TutorialPopup : MonoBehaviour
{
	public event System.Action WhenCloseTutorialMissionIslandBase;
	public event System.Action WhenCloseTutorialMissionListZoom;
	public event System.Action WhenCloseTutorialMissionInfoWindow;

	public void Show()
	{
		this.gameObject.SetActive(true);
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

	public void PushedCloseButton()
	{
		if (this.WhenCloseTutorialMissionIslandBase != null) {
			this.WhenCloseTutorialMissionIslandBase();
		}
		if (this.WhenCloseTutorialMissionListZoom != null) {
			this.WhenCloseTutorialMissionListZoom();
		}
		if (this.WhenCloseTutorialMissionInfoWindow != null) {
			this.WhenCloseTutorialMissionInfoWindow();
		}
		Hide();
	}
}
