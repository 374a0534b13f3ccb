/*
 * Bounces the first-clear reward panel into view and grants the rewards while it shows. The gold
 * is summed over the mission's enemy drones, and battery men and special weapons are fixed by zone
 * and mission number. Awake must run before Show. The continue button hands control back to the
 * mission-clear window's EndMission.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

// 새 미션을 처음 클리어했을때의 보상창
public class RewardWindow : MonoBehaviour {
	
	public  WindowsManagerForGameScene	cp_windowsManagerForGameScene;
	
	public  UILabel					cp_labelOfRewardGolds;
	public  UILabel					cp_labelOfRewardItems;
	
	private BBActionManager			cp_actionManager;
	private SoundManager			cp_soundManager;
	
	
	void Awake () {
		cp_actionManager		= BBActionManager.shared();
		cp_soundManager			= GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
	}
	
	
	public void Show(GlobalConfig.MissionZoneKindOf _kindOfMissionZone, int _missionNumber)
	{
		gameObject.transform.localPosition = new Vector3(0, 1000, -20);
		gameObject.SetActive(true);
		
		cp_soundManager.effectGetItem();
		BBActionForTime BBAction = cp_actionManager.BBAction_MoveTo(gameObject, 0.4f, 0, new Vector3(0,0,-20), EaseType.EaseOutBounce);
		BBAction.RunAction();
		
		// 스테이지별 보상골드
		int rewardGolds = 0;
		// The gold is the sum of rwd_gold over every enemy drone listed for the mission, so three
		// drones worth 10, 20 and 30 give 60, which is saved at once.
		foreach(EnymyDroneInfo enymy in SchemaFileManager.GetMissionInfoData(_kindOfMissionZone, _missionNumber).arrayOfEnymyDroneInfo) {
			rewardGolds += enymy.rwd_gold;
		}
		FileDataManager.AddGoldCount(rewardGolds);
		cp_labelOfRewardGolds.text = rewardGolds.ToString();
		
		// 미션 진행에 따라 얻는 배터리맨과 특수무기 (복원할때와 같은 표)
		List<string> rewardItems = new List<string>();
		// A mission counts as the last one when its number equals the zone's mission count.
		bool isLastMission = ( _missionNumber == SchemaFileManager.GetMissionCount(_kindOfMissionZone) );
		if( _kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon ) {
			if( _missionNumber == 6 ) {
				FileDataManager.GotBatteryMan(BatteryMan.KindOfBatteryMan.Gold);
				rewardItems.Add(BatteryMan.KindOfBatteryMan.Gold.ToString());
			}
			if( _missionNumber == 7 ) {
				FileDataManager.GotBatteryMan(BatteryMan.KindOfBatteryMan.Attack);
				FileDataManager.GotSpecialWeapon(GlobalConfig.SpecialWeaponKindOf.Achoo);
				rewardItems.Add(BatteryMan.KindOfBatteryMan.Attack.ToString());
				rewardItems.Add(GlobalConfig.SpecialWeaponKindOf.Achoo.ToString());
			}
			// This check is separate from the checks for 6 and 7, so if Photon had 7 missions,
			// mission 7 would grant Attack, Achoo and TheNeedle together.
			if( isLastMission ) {
				FileDataManager.GotSpecialWeapon(GlobalConfig.SpecialWeaponKindOf.TheNeedle);
				rewardItems.Add(GlobalConfig.SpecialWeaponKindOf.TheNeedle.ToString());
			}
		}
		if( _kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton && isLastMission ) {
			FileDataManager.GotSpecialWeapon(GlobalConfig.SpecialWeaponKindOf.AtomicBang);
			rewardItems.Add(GlobalConfig.SpecialWeaponKindOf.AtomicBang.ToString());
		}
		// The label is left blank when no item was granted.
		cp_labelOfRewardItems.text = string.Join(", ", rewardItems.ToArray());
		
		BBDebug.Log("미션보상 골드 : " + rewardGolds + "  아이템 : " + cp_labelOfRewardItems.text);
	}
	
	
	// 로비로 돌아간다
	public void PushedTapToContinue()
	{
		cp_windowsManagerForGameScene.cp_missionClearWnd.EndMission();
	}
}
