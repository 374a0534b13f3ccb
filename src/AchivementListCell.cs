/*
 * Declares the achievement kinds a cell can show, and holds lists of title, reward and checkmark
 * widgets assigned in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchivementListCell : MonoBehaviour {
	/// <summary>
	/// Values run 0 to 6 in this order, the same order as the ACHIVE_RWD_CNT goals in DF.
	/// </summary>
	public enum KindOfAchivementCell {
		LeaderUpgrade = 0,				//지도자연구 3회 완료	
		CollectDrones,					//적로봇수집 5종 완료
		UseBoostAndMissionClear,		//부스팅과 무사히 전투 완료
		WeaponBatteryman, 				//무기배터리맨 2종완료
		AttackBatteryman,				//파괴력배터리맨 2종완료
		GoldBatteryman,					//골드배터리맨 2종완료
		PvpWin,	
	}

	public List<UILabel> 	arrayOfAchivementTitles;
	public List<UILabel>	arrayOfAchivementRewards;
	public List<UISprite>	arrayOfCheckmarkSprites;

	public GameObject		completeLEtterOBJ;
	
	public KindOfAchivementCell MS_kindOfAchivement;
	
	void Awake() {
	}
	
	void Start () {
		
		
	}

	void Update () {
	
	}
	
	//모든 값을 리셋시켜준다
	public void ResetAchivementCell() {
		
	}
}
