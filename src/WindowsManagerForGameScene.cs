/*
 * Keeps inspector references to each game-scene window and finds the GameManager by tag in Awake.
 * Windows such as the boss boost window reach the game through it.
 */
using UnityEngine;
using Holoville.HOTween;

public class WindowsManagerForGameScene : MonoBehaviour {
	
	public SelectBoostWnd			cp_selectBoostWnd;
	public SelectSpecialWpnWnd		cp_selectSpecialWpnWnd;
	public MissionClearWnd			cp_missionClearWnd;
	public RewardWindow				cp_rewardWindow;
	public MissionFailWnd			cp_missionFailWnd;
	public PauseWindow				cp_pauseWindow;
	public PvpRewardWindow			cp_pvpRewardWindow;
	public SelectBoostWndForBossMission cp_selectBoostWndForBossMission;
	public WindowTutorial			cp_windowTutorial;
	public GameRating				cp_gameRating;
	
	public GameManager				cp_gameManager;
	
	
	
	// Use this for initialization
	void Awake () {
		// Needs an object tagged GameManager in the scene, or GetComponent is called on null.
		cp_gameManager		= GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
