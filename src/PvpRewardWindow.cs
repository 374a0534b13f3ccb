/*
 * Shows the end-of-match PVP result panel and reports the result to the server. The panel drops in
 * from above with a bounce, and the win or defeat sprite is switched on. It then works out an
 * experience share for each filled team slot and shows the gold earned by gold-type battery men.
 * Finally it sends the outcome to the server and fills the gold and win/loss labels from the
 * reply. Show relies on the managers cached in Awake, and on the game manager reached through
 * cp_windowsManagerForGameScene for the turn count, drone tiles and battery men. Hide slides the
 * panel back up, and PushedTapToContinue returns to the lobby.
 */
using System.Xml.Serialization;
using System.Security.Cryptography;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;
using UnityEngine;

public class PvpRewardWindow : MonoBehaviour
{
	/// <summary>
	/// Shared action-manager instance cached in Awake; every slide in Show and Hide is built
	/// through it.
	/// </summary>
	private BBActionManager		cp_actionManager;


	public	WindowsManagerForGameScene	cp_windowsManagerForGameScene;

	public	UILabel		cp_labelOfEarnGolds;
	public	UILabel		cp_labelOfGoldManGolds;
	public	UILabel		cp_labelOfTotalWarCnt;
	public	UILabel		cp_labelOfWinCnt;
	public	UILabel		cp_labelOfDefeatCnt;
	public	GameObject	winSpriteOBJ;
	public	GameObject	defeatSpriteOBJ;

	/// <summary>
	/// Looked up by tag in Awake, so objects tagged HttpsManager and SoundManager must exist in the
	/// scene; FindWithTag returns null otherwise and the GetComponent call then throws.
	/// </summary>
	private	HttpsManager	cp_httpsManager;
	private SoundManager	cp_soundManager;


	void	Awake()
	{
		this.cp_actionManager = BBActionManager.shared();

		cp_httpsManager = GameObject.FindWithTag("HttpsManager").GetComponent<HttpsManager>();
		cp_soundManager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
	}

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}



	public void	Show(bool isWin)
	{
		// Starts the panel 1000 units above its resting spot, so the following move visibly drops
		// it to the origin.
		this.gameObject.transform.localPosition = new Vector3(0.0f, 1000.0f, -10.0f);
		this.gameObject.SetActive(true);

		// 0.40 seconds with no delay; EaseOutBounce makes the panel overshoot and settle at the
		// origin.
		BBActionForTime action1 = this.cp_actionManager.BBAction_MoveTo(this.gameObject, 0.40f, 0.0f, new Vector3(0.0f, 0.0f, 0.0f), EaseType.EaseOutBounce);
		action1.RunAction();

		if (isWin == true)
		{
			this.winSpriteOBJ.SetActive(true);
			this.defeatSpriteOBJ.SetActive(false);
		}
		else
		{
			this.winSpriteOBJ.SetActive(false);
			this.defeatSpriteOBJ.SetActive(true);
		}


		PlayerInfoData playerUserInfoData = FileDataManager.GetPlayerUserInfoData();
		
		// 1 미션 경험치  : 68
		// 2 미션 경험치  : 202
		// 3 미션 경험치  : 521
		// 4 미션 경험치  : 1368
		// 5 미션 경험치  : 5344
		int rewardExp = 0;
		// Any progressMissionGroupNumber outside 1 to 5 leaves rewardExp at 0, so every share
		// computed below is also 0.
		if (playerUserInfoData.progressMissionGroupNumber == 1)			rewardExp = 68;
		else if (playerUserInfoData.progressMissionGroupNumber == 2)	rewardExp = 202;
		else if (playerUserInfoData.progressMissionGroupNumber == 3)	rewardExp = 521;
		else if (playerUserInfoData.progressMissionGroupNumber == 4)	rewardExp = 1368;
		else if (playerUserInfoData.progressMissionGroupNumber == 5)	rewardExp = 5344;

		if (isWin == false)
		{
			// 패한 경우에는 30% 경험치만준다.
			BBDebug.Log("패배시전투경험치를 30%만지급");
			// A defeat keeps 30% rounded up: in group 3, 521 * 0.3 = 156.3, which Ceil turns into
			// 157.
			rewardExp = (int)Mathf.Ceil(((float)rewardExp * 0.3f));
		}


		BBDebug.Log("PVP전투에 참여한 드론들에게 경험치를분배해준다 ");


		// 리더 드론
		if (playerUserInfoData.uuidOfSelectedAttakLeaderDrone != string.Empty)
		{
			// Leader data is read through the leader-specific lookup, while the attack slots below
			// use GetDroneDataWithUUID.
			DroneInfoData myLeaderDrone = FileDataManager.GetLeaderDroneDataWithUUID(playerUserInfoData.uuidOfSelectedAttakLeaderDrone);

			// The tile is found by attack-team position, not by the drone's uuid, so the slot's
			// position and the saved uuid must refer to the same drone.
			DroneTile playDroneTile = this.cp_windowsManagerForGameScene.cp_gameManager.cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(DroneTile.AttackTeamPos.LeaderDronePos);
			// The share is rewardExp divided by the match's turn count, then multiplied by how
			// often the tile was activated, then rounded up. Casting to float keeps the fraction.
			// Example: 202 exp over 10 turns with 4 activations gives 20.2 * 4 = 80.8, which
			// becomes 81.
			int earnExpOfLeaderDrone = Mathf.CeilToInt((float)rewardExp / (float)this.cp_windowsManagerForGameScene.cp_gameManager.turnCount * playDroneTile.countOfActivated);


			BBDebug.Log("TeamPos : " + playDroneTile.teamPos + "   얻은경험치 : " + earnExpOfLeaderDrone);
		}
		// 공격드론 1
		if (playerUserInfoData.uuidOfAtckTeamDrone1 != string.Empty)
		{
			DroneInfoData myAttackDrone = FileDataManager.GetDroneDataWithUUID(playerUserInfoData.uuidOfAtckTeamDrone1);

			DroneTile playDroneTile = this.cp_windowsManagerForGameScene.cp_gameManager.cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(DroneTile.AttackTeamPos.AttackDrone1);
			// Each attack slot repeats the leader's formula with the activation count of its own
			// tile.
			int earnExpOfAttackDrone = Mathf.CeilToInt((float)rewardExp / (float)this.cp_windowsManagerForGameScene.cp_gameManager.turnCount * playDroneTile.countOfActivated);

			BBDebug.Log("TeamPos : " + playDroneTile.teamPos + "   얻은경험치 : " + earnExpOfAttackDrone);
		}
		// 공격드론 2
		if (playerUserInfoData.uuidOfAtckTeamDrone2 != string.Empty)
		{
			DroneInfoData myAttackDrone = FileDataManager.GetDroneDataWithUUID(playerUserInfoData.uuidOfAtckTeamDrone2);

			DroneTile playDroneTile = this.cp_windowsManagerForGameScene.cp_gameManager.cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(DroneTile.AttackTeamPos.AttackDrone2);
			int earnExpOfAttackDrone = Mathf.CeilToInt((float)rewardExp / (float)this.cp_windowsManagerForGameScene.cp_gameManager.turnCount * playDroneTile.countOfActivated);

			BBDebug.Log("TeamPos : " + playDroneTile.teamPos + "   얻은경험치 : " + earnExpOfAttackDrone);
		}
		// 공격드론 3
		if (playerUserInfoData.uuidOfAtckTeamDrone3 != string.Empty)
		{
			DroneInfoData myAttackDrone = FileDataManager.GetDroneDataWithUUID(playerUserInfoData.uuidOfAtckTeamDrone3);

			DroneTile playDroneTile = this.cp_windowsManagerForGameScene.cp_gameManager.cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(DroneTile.AttackTeamPos.AttackDrone3);
			int earnExpOfAttackDrone = Mathf.CeilToInt((float)rewardExp / (float)this.cp_windowsManagerForGameScene.cp_gameManager.turnCount * playDroneTile.countOfActivated);

			BBDebug.Log("TeamPos : " + playDroneTile.teamPos + "   얻은경험치 : " + earnExpOfAttackDrone);
		}
		// 공격드론 4
		if (playerUserInfoData.uuidOfAtckTeamDrone4 != string.Empty)
		{
			DroneInfoData myAttackDrone = FileDataManager.GetDroneDataWithUUID(playerUserInfoData.uuidOfAtckTeamDrone4);

			DroneTile playDroneTile = this.cp_windowsManagerForGameScene.cp_gameManager.cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(DroneTile.AttackTeamPos.AttackDrone4);
			int earnExpOfAttackDrone = Mathf.CeilToInt((float)rewardExp / (float)this.cp_windowsManagerForGameScene.cp_gameManager.turnCount * playDroneTile.countOfActivated);

			BBDebug.Log("TeamPos : " + playDroneTile.teamPos + "   얻은경험치 : " + earnExpOfAttackDrone);
		}
		// 공격드론 5
		if (playerUserInfoData.uuidOfAtckTeamDrone5 != string.Empty)
		{
			DroneInfoData myAttackDrone = FileDataManager.GetDroneDataWithUUID(playerUserInfoData.uuidOfAtckTeamDrone5);
			
			DroneTile playDroneTile = this.cp_windowsManagerForGameScene.cp_gameManager.cp_myDroneTilesLayer.GetDroneTileWithAttackTeamPos(DroneTile.AttackTeamPos.AttackDrone5);
			int earnExpOfAttackDrone = Mathf.CeilToInt((float)rewardExp / (float)this.cp_windowsManagerForGameScene.cp_gameManager.turnCount * playDroneTile.countOfActivated);
			
			BBDebug.Log("TeamPos : " + playDroneTile.teamPos + "   얻은경험치 : " + earnExpOfAttackDrone);
		}


		// The gold label is switched on even when no gold battery man exists; in that case it
		// keeps whatever text it already had.
		this.cp_labelOfGoldManGolds.gameObject.SetActive(true);
		// The loop writes the label once for every gold-kind battery man, so when several exist
		// the last one in arrayOfBatteryMan sets the shown value.
		for (int i = 0; i < this.cp_windowsManagerForGameScene.cp_gameManager.cp_batterymanLayer.arrayOfBatteryMan.Count; i++)
		{
			BatteryMan batteryMan = this.cp_windowsManagerForGameScene.cp_gameManager.cp_batterymanLayer.arrayOfBatteryMan[i];
			if (batteryMan.kindOf == BatteryMan.KindOfBatteryMan.Gold) {
				// Gold shown is activations times DF.GOLDMAN_GET_GOLD; 3 activations show three
				// times that constant.
				this.cp_labelOfGoldManGolds.text = (batteryMan.countOfActivated * DF.GOLDMAN_GET_GOLD).ToString();
			}
		}


		//----------------------------------------

		BBUtilManager.StartLoadingBlocking(TextLocalManager.GetText("SendingDatasToServer"));
		// The outcome is sent with the pvp_id held in MyShared. The screen stays blocked from just
		// before this call until the callback ends the blocking.
		this.cp_httpsManager.ProcessPvpResult(MyShared.shared().pvpUserInfo.pvp_id, isWin, delegate(HttpsReturnValue_ProcessPvpResult _pvpResult, bool isSuccess) {

			if (isSuccess == true)
			{
				int goldCount = FileDataManager.GetGoldCount();

				// The gold amount the server returns is added to the local gold count; the labels
				// below also come only from the reply.
				FileDataManager.AddGoldCount(_pvpResult.gold);

				cp_labelOfEarnGolds.gameObject.SetActive(true);
				cp_labelOfEarnGolds.text = _pvpResult.gold.ToString();

				this.cp_labelOfTotalWarCnt.gameObject.SetActive(true);
				// The total counts attack and defense results together. Example: win_atk 2,
				// win_def 1, lose_atk 3, lose_def 0 shows a total of 6, with 3 wins and 3 defeats.
				this.cp_labelOfTotalWarCnt.text = (_pvpResult.win_atk + _pvpResult.win_def + _pvpResult.lose_atk + _pvpResult.lose_def).ToString();
				this.cp_labelOfWinCnt.gameObject.SetActive(true);
				this.cp_labelOfWinCnt.text = (_pvpResult.win_atk + _pvpResult.win_def).ToString();
				this.cp_labelOfDefeatCnt.gameObject.SetActive(true);
				this.cp_labelOfDefeatCnt.text = (_pvpResult.lose_atk + _pvpResult.lose_def).ToString();
			}
			else
			{
				// On failure the gold and record labels stay hidden or unchanged, and only a
				// localized toast appears.
				BBUtilManager.ShowToastMessage(TextLocalManager.GetText("ServerWorkFail"));
			}

			// This runs on both success and failure, so the loading block is always lifted once
			// the request answers.
			BBUtilManager.EndLoadingBlocking();
		});
	}

	public void	Hide()
	{
		// Slides back to y 1000 over 0.40 seconds with the default easing. The z target is 0, not
		// the -10 used when showing.
		BBActionForTime action1 = this.cp_actionManager.BBAction_MoveTo(this.gameObject, 0.40f, 0.0f, new Vector3(0.0f, 1000.0f, 0.0f));
		// Deactivation waits for the move to finish; turning the object off at once would hide the
		// slide.
		action1.completeCallback += delegate() {

			this.gameObject.SetActive(false);
		};
		action1.RunAction();
	}




	//----------------------------------------------------
	public void PushedTapToContinue()
	{
		// The click sound plays before the scene change starts.
		cp_soundManager.effectButtonClick();

		// 인게임 씬에서 씬이동을 이것으로 하면 된다. (쓰레드용 씬이동)
		TransitionSceneShared.shared().NextSceneGo(
			_currentScene: GlobalConfig.SceneKindOf.GameScene,
			_nextScene: GlobalConfig.SceneKindOf.LobbyScene,
			_kindOfSceneTrace: TransitionSceneShared.SceneTraceKindOf.FromGameSceneToLobby_PVP 
		);
	}
}
