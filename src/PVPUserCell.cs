/*
 * One row in the PVP opponent list. InitPVPUserCell stores the opponent and sets the profile
 * sprite through the tagged AtlasBoxManager, then fills the labels for the leader's AP, ATK and
 * DEF and the gold. The battle button raises WhenPushedBattleButton with the cell itself, so the
 * handler can read pvpUserInfo.
 */
using System;
using UnityEngine;

// PVP 상대 목록의 한줄. 전투 버튼을 누르면 이벤트로 알려준다
public class PVPUserCell : MonoBehaviour
{
	public UISprite cp_leaderProfileSprite;
	public UILabel cp_labelOfAP;
	public UILabel cp_labelOfATK;
	public UILabel cp_labelOfDEF;
	public UILabel cp_labelOfGold;

	public HttpsReturnValue_LoadPVPUserInfos pvpUserInfo;

	public event Action<PVPUserCell> WhenPushedBattleButton;

	public void InitPVPUserCell(HttpsReturnValue_LoadPVPUserInfos _pvpUserInfo)
	{
		pvpUserInfo = _pvpUserInfo;
		AtlasBoxManager atlasBoxManager = GameObject.FindGameObjectWithTag("AtlasBoxManager").GetComponent<AtlasBoxManager>();
		// The profile image is chosen from the leader drone's kind and grade level.
		atlasBoxManager.SetDroneProfileImage(_pvpUserInfo.leaderDrone_drn_id, _pvpUserInfo.leaderDrone_gradeLevel, cp_leaderProfileSprite);
		cp_labelOfAP.text = _pvpUserInfo.leaderDrone_AP.ToString();
		cp_labelOfATK.text = _pvpUserInfo.leaderDrone_ATK.ToString();
		cp_labelOfDEF.text = _pvpUserInfo.leaderDrone_DEF.ToString();
		cp_labelOfGold.text = _pvpUserInfo.gold.ToString();
	}

	public void PushedBattleButton()
	{
		// With no subscriber, pressing the button does nothing.
		if (WhenPushedBattleButton != null) {
			WhenPushedBattleButton(this);
		}
	}
}
