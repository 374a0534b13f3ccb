/*
 * Shows a PvP ranking board. Show hides the PVP panel, destroys the cells built on the previous
 * open, blocks input with a loading overlay and requests ranking data from HttpsManager. On
 * success the callback fills the player's own attack and defence labels, starts coroutines that
 * load the profile picture into both textures, and builds one RankingCell per entry in each of two
 * draggable columns. Hide and the close button undo the panel swap. Awake must run before Show,
 * because it looks up the managers by tag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WindowRankingBoard : MonoBehaviour {
	public GameObject 					prefab_RankingCell;
	public PVPLayer						cp_pvpLayer;
	public UILabel						cp_labelOfMyAtkRanking;
	public UILabel						cp_labelOfMyDefRanking;
	public UILabel						cp_labelOfMyAtkNickName;
	public UILabel						cp_labelOfMyAtkPoints;
	public UITexture					cp_textureOfMyAtkProfile;
	public UILabel						cp_labelOfMyDefNickName;
	public UILabel						cp_labelOfMyDefPoints;
	public UITexture					cp_textureOfMyDefProfile;
	public GameObject					panelDraggableAtkPivotOBJ;
	public GameObject					panelDraggableDefPivotOBJ;

	private BBActionManager 			cp_actionManager;
	private HttpsManager 				cp_httpsManager;
	private SoundManager				cp_soundManager;

	/// <summary>
	/// Holds every cell from both columns so the next Show can destroy them; without this, each
	/// reopen would stack new rows over the old ones.
	/// </summary>
	private List<RankingCell>			arrayOfRankingCell = new List<RankingCell>();


	// Use this for initialization
	void Awake () {
		cp_actionManager = BBActionManager.shared();
		// FindWithTag returns null when no object carries the tag, and GetComponent would then
		// throw here.
		cp_httpsManager = GameObject.FindWithTag("HttpsManager").GetComponent<HttpsManager>();
		cp_soundManager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();		
	}
	
	void Start () {
		
	}

	void Update () {
		
	}


	public void Show()
	{
		if (arrayOfRankingCell.Count != 0) {
			foreach (RankingCell cell in arrayOfRankingCell) {
				Destroy(cell.gameObject);
			}
			arrayOfRankingCell.Clear();
		}
		this.gameObject.SetActive(true);
		cp_pvpLayer.panelOfPVP.SetActive(false);

		BBUtilManager.StartLoadingBlocking(TextLocalManager.GetText("WaitingServerResponse"));
		cp_httpsManager.GetRankingDatas((HttpsReturnValue_RankingData _rankingData, bool isSuccess) =>
		{					
			// On failure the labels keep their old text, and the columns stay empty because the
			// cells were already destroyed.
			if (isSuccess == true) {					
				HttpsReturnValue_RankingData returnRankingData = _rankingData;

				PlayerInfoData userInfo = FileDataManager.GetPlayerUserInfoData();


				//AtkDifence Labels'nickname, atkpoints, atkranking
				cp_labelOfMyAtkNickName.text = userInfo.nickName;
				cp_labelOfMyDefNickName.text = userInfo.nickName;
				cp_labelOfMyAtkPoints.text = returnRankingData.myAtkPoint.ToString();
				cp_labelOfMyDefPoints.text = returnRankingData.myDefPoint.ToString();
				cp_labelOfMyAtkRanking.text = returnRankingData.myAtkRanking.ToString();
				cp_labelOfMyDefRanking.text = returnRankingData.myDefRanking.ToString();

				//Profile textures of Atk, Def
				StartCoroutine(_profileDisplay(cp_textureOfMyAtkProfile, userInfo.facebookAccount));
				StartCoroutine(_profileDisplay(cp_textureOfMyDefProfile, userInfo.facebookAccount));


				//RankingCells

				//Cell's condition rect
				Vector3 atkRankingCellPivot = new Vector3(-109f, 23f, -1f);
				// Mirrors the attack pivot on x, so the two columns sit side by side.
				Vector3 defRankingCellPivot = new Vector3(109f, 23f, -1f);
				float height_CellSize = 93f;

				//Atk
				for(int i = 0; i < returnRankingData.arrayOfAtkRankingData.Count; i++)
				{
					HttpsReturnValue_RankingData.RankingData tRankingData = returnRankingData.arrayOfAtkRankingData[i];

					GameObject t_cell = Instantiate(prefab_RankingCell) as GameObject;
					t_cell.transform.parent = panelDraggableAtkPivotOBJ.transform;
					// Rows step down 93 units from the pivot: index 0 sits at y 23 and index 2 at
					// 23 - 186 = -163, relative to the parent pivot object.
					t_cell.transform.localPosition = (atkRankingCellPivot) + new Vector3(0f, -(height_CellSize * i), 0f);

					RankingCell t_rankingCell = t_cell.GetComponent<RankingCell>();
					t_rankingCell.InitRankingCell(tRankingData);
					arrayOfRankingCell.Add(t_rankingCell);
				}

				//Def
				for(int i = 0; i < returnRankingData.arrayOfDefRankingData.Count; i++)
				{
					HttpsReturnValue_RankingData.RankingData tRankingData = returnRankingData.arrayOfDefRankingData[i];

					GameObject t_cell = Instantiate(prefab_RankingCell) as GameObject;
					t_cell.transform.parent = panelDraggableDefPivotOBJ.transform;
					t_cell.transform.localPosition = (defRankingCellPivot) + new Vector3(0f, -(height_CellSize * i), 0f);

					RankingCell t_rankingCell = t_cell.GetComponent<RankingCell>();
					t_rankingCell.InitRankingCell(tRankingData);
					arrayOfRankingCell.Add(t_rankingCell);
				}


			}
			// Runs on both success and failure, so the overlay is released whenever the callback
			// fires.
			BBUtilManager.EndLoadingBlocking();
		});
	}

	IEnumerator _profileDisplay(UITexture texture, string facebookAccount)
	{
		// With no account no request is made, and the texture keeps its current image.
		if (facebookAccount == string.Empty || facebookAccount == null) {
			yield break;
		}
		string URL = "http://graph.facebook.com/" + facebookAccount + "/picture";			
		WWW www = new WWW(URL);
		yield return www;
		// The texture is replaced only when the download produced one.
		if (www.texture) {
			texture.mainTexture = www.texture;
		}
	}



	public void Hide()
	{
		// Restores the PVP panel that Show hid.
		cp_pvpLayer.panelOfPVP.SetActive(true);
		this.gameObject.SetActive(false);
	}

	public void PushedCloseButton()
	{
		cp_soundManager.effectButtonClick();
		Hide();
	}
}
