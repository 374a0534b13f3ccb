/*
 * Achievement window shown over the lobby's option desk. Show hides the desk panel, pops this
 * window in with a bounce from half scale, resets every listed cell, and fills the completion
 * slider and count from the AchivementCheckManager found by tag. Hide brings the desk panel back.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindowAchivement : MonoBehaviour {

	public GameObject           panelOfAchivementOBJ;
	public DeskLayer            cp_DeskLayer;
	public List<AchivementListCell> arrayOfCells;
	public UISlider             cp_sliderOfAchiveCompleRate;
	public UILabel              cp_labelOfCompleteCount;

	private BBActionManager     cp_ActionManager;

	void Awake () {
		cp_ActionManager = BBActionManager.shared ();
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Show() {
		cp_DeskLayer.panelOfOptionDeskOBJ.SetActive (false);

		gameObject.SetActive (true);
		cp_DeskLayer.cp_lobbySceneManager.cp_soundManager.effectPopupOpen ();
		
		// The scale is reset on each Show, so every opening plays the 0.4 second bounce from 0.5
		// to 1.
		panelOfAchivementOBJ.transform.localScale = new Vector3( 0.5f, 0.5f, 1.0f );
		BBActionForTime action = cp_ActionManager.BBAction_ScaleTo( panelOfAchivementOBJ, 0.4f, 0, new Vector3( 1.0f, 1.0f, 1.0f ), Holoville.HOTween.EaseType.EaseOutBounce ); 
		action.RunAction ();


		foreach (AchivementListCell selCell in arrayOfCells) {
			selCell.ResetAchivementCell();
		}


		
		AchivementCheckManager checkManager = GameObject.FindWithTag ("AchivementCheckManager").GetComponent<AchivementCheckManager>();
		AchivementCheckManager.AchivementData achiveData = checkManager.GetAchivementData ();

		// Completion is measured against a fixed total of 21; for example, 7 completed gives a
		// slider value of about 0.33 and the text 7/21.
		cp_sliderOfAchiveCompleRate.sliderValue = checkManager.GetCompletedAchiveCount() / 21.0f;
		cp_labelOfCompleteCount.text = checkManager.GetCompletedAchiveCount() + "/21";
	}

	public void Hide() {
		cp_DeskLayer.panelOfOptionDeskOBJ.SetActive (true);

		gameObject.SetActive (false);
	}

	public void PushedCloseButton() {
		cp_DeskLayer.cp_lobbySceneManager.cp_soundManager.effectButtonClick ();
		Hide ();
	}
}
