/*
 * Shows the pre-mission boost picker, where the player can spend owned AP, ATK and DEF boosts
 * before the game starts. Each boost button reads the saved player data and checks the current
 * boost level and the owned count. If both allow it, the button decrements and saves the count and
 * raises the level in GameUILayer. Start applies the boosts to the player's character, refreshes
 * the AP and DEF bars, hides the window and starts the game.
 */
using UnityEngine;
using Holoville.HOTween;

// 일반 미션 시작 전 부스터 선택창
public class SelectBoostWnd : MonoBehaviour {
	
	public  WindowsManagerForGameScene		cp_windowManagerForGameScene;
	
	public  UILabel					cp_labelOfApCount;
	public  UILabel					cp_labelOfAtkCount;
	public  UILabel					cp_labelOfDefCount;
	
	private BBActionManager			cp_actionManager;
	private SoundManager			cp_soundManager;
	
	
	void Awake () {
		cp_actionManager		= BBActionManager.shared();
		cp_soundManager			= GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
	}
	
	
	public void Show()
	{
		gameObject.transform.localPosition = new Vector3(0, 1000, 0);
		gameObject.SetActive(true);
		
		cp_soundManager.effectPopupOpen();
		BBActionForTime BBAction = cp_actionManager.BBAction_MoveTo(gameObject, 0.4f, 0, new Vector3(0,0,0), EaseType.EaseOutBounce);
		BBAction.RunAction();
		
		ResetBoostHaveCountLabels(); // 현재 소유하고있는 부스터 갯수표시
	}
	
	
	public void Hide()
	{
		BBActionForTime BBAction = cp_actionManager.BBAction_MoveTo(gameObject, 0.4f, 0, new Vector3(0,1000,0) );
		BBAction.completeCallback += () => {
			gameObject.SetActive(false);
		};
		BBAction.RunAction();
	}
	
	
	void ResetBoostHaveCountLabels()
	{
		PlayerInfoData playerUserInfoData = FileDataManager.GetPlayerUserInfoData();
		
		cp_labelOfApCount.text 	= playerUserInfoData.boostCountAp.ToString();
		cp_labelOfAtkCount.text 	= playerUserInfoData.boostCountAtk.ToString();
		cp_labelOfDefCount.text 	= playerUserInfoData.boostCountDef.ToString();
	}
	
	
	// 3단계까지, 소지한 부스터가 있을때만 쓸수있다
	bool IsUsableBoost(int _percentOfBoost, int _haveCount, string _fullTextKey)
	{
		// The click sound plays on every press, even when the boost is refused.
		cp_soundManager.effectButtonClick();
		
		// The level caps at 3. At 3 or above, a localized "full" toast shows and nothing is spent;
		// below 3, a zero owned count fails without any message.
		if( _percentOfBoost >= 3 ) {
			BBUtilManager.ShowToastMessage(TextLocalManager.GetText(_fullTextKey));
			return false;
		}
		return _haveCount > 0;
	}
	
	
	void SaveSpentBoost(PlayerInfoData _playerUserInfoData)
	{
		// The whole player record is written back, so the caller's decrement is saved before the
		// labels are read again from storage.
		FileDataManager.SetPlayerUserInfoData( _playerUserInfoData );
		ResetBoostHaveCountLabels(); // 보유부스터갯수갱신
	}
	
	
	public void PushedAP()
	{
		GameUILayer gameUiLayer = cp_windowManagerForGameScene.cp_gameManager.cp_gameUiLayer;
		PlayerInfoData playerUserInfoData = FileDataManager.GetPlayerUserInfoData();
		if( IsUsableBoost(gameUiLayer.percentOfApBoost, playerUserInfoData.boostCountAp, "FullAP") ) {
			// One owned boost is spent, for example 2 left become 1, and the count is saved before
			// the UI level goes up.
			playerUserInfoData.boostCountAp--;
			SaveSpentBoost(playerUserInfoData);
			gameUiLayer.AddApBoostPercent();
		}
	}
	
	
	public void PushedATK()
	{
		GameUILayer gameUiLayer = cp_windowManagerForGameScene.cp_gameManager.cp_gameUiLayer;
		PlayerInfoData playerUserInfoData = FileDataManager.GetPlayerUserInfoData();
		if( IsUsableBoost(gameUiLayer.percentOfAtkBoost, playerUserInfoData.boostCountAtk, "FullATK") ) {
			playerUserInfoData.boostCountAtk--;
			SaveSpentBoost(playerUserInfoData);
			gameUiLayer.AddAtkBoostPercent();
		}
	}
	
	
	public void PushedDEF()
	{
		GameUILayer gameUiLayer = cp_windowManagerForGameScene.cp_gameManager.cp_gameUiLayer;
		PlayerInfoData playerUserInfoData = FileDataManager.GetPlayerUserInfoData();
		if( IsUsableBoost(gameUiLayer.percentOfDefBoost, playerUserInfoData.boostCountDef, "FullDEF") ) {
			playerUserInfoData.boostCountDef--;
			SaveSpentBoost(playerUserInfoData);
			gameUiLayer.AddDefBoostPercent();
		}
	}
	
	
	public void PushedStart()
	{
		cp_soundManager.effectButtonClick();
		
		GameManager gameManager = cp_windowManagerForGameScene.cp_gameManager;
		
		// 부스트 효과를 캐릭터에 먼저 적용하고 UI에 표시
		gameManager.cp_myCharacterManager.ApplyApAndDefByBoostEffects();
		gameManager.cp_gameUiLayer.SetMyAP(gameManager.cp_myCharacterManager.currentAP, gameManager.cp_myCharacterManager.maxAP, false, 0);
		gameManager.cp_gameUiLayer.SetMyDEF(gameManager.cp_myCharacterManager.currentDEF, gameManager.cp_myCharacterManager.maxDEF, false, 0);
		
		// Hide only starts a 0.4 s slide, so GameStart runs while the window is still leaving.
		Hide();
		
		gameManager.GameStart();
	}
}
