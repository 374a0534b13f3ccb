/*
 * A boss-mission window that slides in from above and adds one free boost level for each helping
 * friend. It lets the player spend owned AP, ATK and DEF boosters and, on start, writes the
 * boosted stats into the character and UI before hiding and starting the game. Boost levels live
 * in the game UI layer, and owned booster counts live in the saved player data, which every push
 * reads and writes again. Show must run first because it applies the friend bonuses; PushedStart
 * must come last because it turns the accumulated levels into stats.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class SelectBoostWndForBossMission : MonoBehaviour {
	
	/// <summary>
	/// Set in the inspector, since Awake does not assign it; every boost call and GameStart is
	/// reached through its cp_gameManager.
	/// </summary>
	public  WindowsManagerForGameScene		cp_windowManagerForGameScene;
	
	public  UILabel					cp_labelOfApCount;
	public  UILabel					cp_labelOfAtkCount;
	public  UILabel					cp_labelOfDefCount;
	
	private BBActionManager			cp_actionManager;

	/// <summary>
	/// Indexed by helper friend position, so it needs at least as many entries as there are helper
	/// friends, or the photo coroutine goes out of range.
	/// </summary>
	public System.Collections.Generic.List<UITexture>	arrayOfFriendPhotoTextures 	= new System.Collections.Generic.List<UITexture>();
	
	
	///////////////////////////////// Audio
	private SoundManager			cp_soundManager;
	////////////////////////////////
	
	
	
	
	// Use this for initialization
	void Awake () {
		cp_actionManager		= BBActionManager.shared();
		
		// Needs an object tagged SoundManager in the scene; if none exists, FindWithTag returns
		// null and this line throws.
		cp_soundManager			= GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	public void Show()
	{
		// The window is placed 1000 units above before it is shown, so the tween below drops it to
		// the origin; Hide slides it back to this same offset.
		gameObject.transform.localPosition = new Vector3(0, 1000, 0);
		gameObject.SetActive(true);
	
		
		cp_soundManager.effectPopupOpen();
		BBActionForTime BBAction = cp_actionManager.BBAction_MoveTo(gameObject, 0.4f, 0, new Vector3(0,0,0), EaseType.EaseOutBounce);
		BBAction.RunAction();
		
		
		ResetBoostHaveCountLabels(); // 현재 소유하고있는 부스터 갯수표시
		
		
		// The list is null when no friend helped, and then no free boosts are given and no photos
		// are loaded.
		if( (MyShared.shared().arrayOfBossMissionHelperFriends != null) ) {
			// MyShared.shared().arrayOfBossMissionHelperFriends.Count == 4 ( 지원이 된다면 무조건 4 )
			for (int i=0; i<MyShared.shared().arrayOfBossMissionHelperFriends.Count; ++i) {
				// The friend index picks the free boost: 0 gives AP, 1 gives ATK, 2 gives DEF and
				// 3 gives all three. With four helpers, each adder is therefore called twice. No
				// booster is spent and no cap check is made here.
				if( i == 0 ) {
					cp_windowManagerForGameScene.cp_gameManager.cp_gameUiLayer.AddApBoostPercent();
				}
				if( i == 1 ) {
					cp_windowManagerForGameScene.cp_gameManager.cp_gameUiLayer.AddAtkBoostPercent();
				}
				if( i == 2 ) {
					cp_windowManagerForGameScene.cp_gameManager.cp_gameUiLayer.AddDefBoostPercent();
				}
				
				if( i == 3 ) { // ALL
					cp_windowManagerForGameScene.cp_gameManager.cp_gameUiLayer.AddApBoostPercent();
					cp_windowManagerForGameScene.cp_gameManager.cp_gameUiLayer.AddAtkBoostPercent();
					cp_windowManagerForGameScene.cp_gameManager.cp_gameUiLayer.AddDefBoostPercent();
				}
			}
			
			// Photos load in a coroutine, so Show returns before any picture arrives.
			StartCoroutine( this._DisplayFriendsPhoto() );
		}
		
		
		
		
	}
	
	
	
	/// <summary>
	/// Downloads each friend's Graph API profile picture one at a time, waiting for each to finish
	/// before starting the next, and puts it in the texture with the same index.
	/// </summary>
	IEnumerator _DisplayFriendsPhoto()
	{
		for( int i=0; i<MyShared.shared().arrayOfBossMissionHelperFriends.Count; ++i) 
		{
			string 	facebookID 			= MyShared.shared().arrayOfBossMissionHelperFriends[i];
			string 	profileURL 			= "http://graph.facebook.com/" + facebookID + "/picture";
			
			WWW 	www = new WWW( profileURL );
			yield return www;
			
			UITexture texture 	 	= arrayOfFriendPhotoTextures[i];
			texture.mainTexture 	= www.texture;
			www.Dispose();
			
		}
	}
	
	
	/// <summary>
	/// Slides to the same offscreen offset used by Show, without the bounce easing.
	/// </summary>
	public void Hide()
	{
		BBActionForTime BBAction = cp_actionManager.BBAction_MoveTo(gameObject, 0.4f, 0, new Vector3(0,1000,0) );
		// The window is deactivated only in the completion callback, so the slide-out stays
		// visible.
		BBAction.completeCallback += () => {
			gameObject.SetActive(false);
		};
		BBAction.RunAction();
	}
	
	
	
	/// <summary>
	/// Rereads the saved player data on every call, so the labels show the stored counts right
	/// after a booster is spent.
	/// </summary>
	public void ResetBoostHaveCountLabels()
	{		
		PlayerInfoData playerUserInfoData = FileDataManager.GetPlayerUserInfoData();
		
		cp_labelOfApCount.text 	= playerUserInfoData.boostCountAp.ToString();
		cp_labelOfAtkCount.text 	= playerUserInfoData.boostCountAtk.ToString();
		cp_labelOfDefCount.text 	= playerUserInfoData.boostCountDef.ToString();
	}
	
	
	
	
	// AP 3단계증가, AP부스터 3개 소지
	public void PushedAP()
	{
		cp_soundManager.effectButtonClick();
		
		
		// The cap is checked before the inventory is read, so once the level reaches 3 a push only
		// shows a toast and costs nothing.
		if( cp_windowManagerForGameScene.cp_gameManager.cp_gameUiLayer.percentOfApBoost >= 3 ) {
			BBUtilManager.ShowToastMessage(TextLocalManager.GetText("FullAP"));
			return;
		}
		
		
		PlayerInfoData playerUserInfoData = FileDataManager.GetPlayerUserInfoData();
	
		// With no booster owned, the method returns with just a debug log and no message to the
		// player.
		if( playerUserInfoData.boostCountAp == 0) { // 해당부스터를 소지하지않고있다
			
			BBDebug.Log("FULL AP");
			
			return;
		}
		

		// The decrement is saved at once, before the game starts.
		playerUserInfoData.boostCountAp--;
		FileDataManager.SetPlayerUserInfoData( playerUserInfoData );
		
		ResetBoostHaveCountLabels(); // 보유부스터갯수갱신
		
		
		// 3단계이다
		cp_windowManagerForGameScene.cp_gameManager.cp_gameUiLayer.AddApBoostPercent();
		
		
	}
	
	
	
	// ATK 3단계증가, ATK부스터 3개 소지
	public void PushedATK()
	{
		cp_soundManager.effectButtonClick();
		
		// Same sequence as PushedAP, using the ATK level, the ATK count and the FullATK toast.
		if( cp_windowManagerForGameScene.cp_gameManager.cp_gameUiLayer.percentOfAtkBoost >= 3 ) {
			BBUtilManager.ShowToastMessage(TextLocalManager.GetText("FullATK"));
			return;
		}
		
		PlayerInfoData playerUserInfoData = FileDataManager.GetPlayerUserInfoData();
		if( playerUserInfoData.boostCountAtk == 0) { // 해당부스터를 소지하지않고있다
			
			BBDebug.Log("FullATK");
			
			return;
		}
		
		// 현재 부스팅 퍼센트가 3단계가 아닐때만 부스터를 감소
		
		playerUserInfoData.boostCountAtk--;
		FileDataManager.SetPlayerUserInfoData( playerUserInfoData );
		
		ResetBoostHaveCountLabels(); // 보유부스터갯수갱신
		
		
		// 3단계이다
		cp_windowManagerForGameScene.cp_gameManager.cp_gameUiLayer.AddAtkBoostPercent();
		
		
	}
	
	
	// DEF 3단계증가, DEF부스터 3개 소지
	public void PushedDEF()
	{
		cp_soundManager.effectButtonClick();
		
		// Same sequence as PushedAP, using the DEF level and the DEF count.
		if( cp_windowManagerForGameScene.cp_gameManager.cp_gameUiLayer.percentOfDefBoost >= 3 ) {
			BBUtilManager.ShowToastMessage(TextLocalManager.GetText("FullDEF"));
			return;
		}
		
		
		PlayerInfoData playerUserInfoData = FileDataManager.GetPlayerUserInfoData();
		if( playerUserInfoData.boostCountDef == 0) { // 해당부스터를 소지하지않고있다
			BBDebug.Log("해당부스터를 소지하지않고있다 DEF");
			
			return;
		}
		

		playerUserInfoData.boostCountDef--;
		FileDataManager.SetPlayerUserInfoData( playerUserInfoData );
		
		ResetBoostHaveCountLabels(); // 보유부스터갯수갱신
		
		
		// 3단계이다
		cp_windowManagerForGameScene.cp_gameManager.cp_gameUiLayer.AddDefBoostPercent();
		
		
	}
	
	
	public void PushedStart()
	{
		cp_soundManager.effectButtonClick();
		
		
		// Boost effects must be applied to the character first, because the two lines below read
		// its AP and DEF values.
		cp_windowManagerForGameScene.cp_gameManager.cp_myCharacterManager.ApplyApAndDefByBoostEffects();
		
		
		cp_windowManagerForGameScene.cp_gameManager.cp_gameUiLayer.SetMyAP(cp_windowManagerForGameScene.cp_gameManager.cp_myCharacterManager.currentAP, cp_windowManagerForGameScene.cp_gameManager.cp_myCharacterManager.maxAP, false, 0);
		cp_windowManagerForGameScene.cp_gameManager.cp_gameUiLayer.SetMyDEF(cp_windowManagerForGameScene.cp_gameManager.cp_myCharacterManager.currentDEF, cp_windowManagerForGameScene.cp_gameManager.cp_myCharacterManager.maxDEF, false, 0);
		
		// Hide only starts the slide-out; GameStart runs right away without waiting for it to
		// finish.
		Hide();
		
		
		
		cp_windowManagerForGameScene.cp_gameManager.GameStart();
	}
}
