/*
 * Lets the player view, buy and select leader drone skins on three cards. Show stores the leader
 * drone data and fills the cards, so it must be called before any button handler, since they all
 * read and edit that stored object. Buying checks the artifact count from FileDataManager and
 * deducts the skin's expense. It then marks the skin available and selected, saves the drone
 * through EditHaveLeaderDroneData and refreshes only the bought card. Changing a skin just saves
 * the new selection.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

using P31RestKit;	// 서버로 보들르때 해야할 짓

    public class WindowBuySkin : MonoBehaviour {
		public SkinCard		cp_skinCard1;
		public SkinCard		cp_skinCard2;
		public SkinCard 	cp_skinCard3;
		public GameObject	panelSkinOBJ;
		public GameObject	prefab_toastMessage;

		private BBActionManager cp_ActionManager;
		/// <summary>
		/// Set only by Show; every buy and change handler edits this object and then saves it.
		/// </summary>
		private DroneInfoData	leaderDroenData;
		private HttpsManager	cp_httpsManager;
		private BaseLayer 		cp_baseLayer;
		private SoundManager	cp_soundManager;

		void Awake()
		{
			cp_ActionManager		= BBActionManager.shared();
			cp_httpsManager			= GameObject.FindGameObjectWithTag("HttpsManager").GetComponent<HttpsManager>();
			cp_baseLayer			= GameObject.FindGameObjectWithTag("BaseLayer").GetComponent<BaseLayer>();
			cp_soundManager			= GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
		}

		void Start () {
    	}
		
		void Update () {
		}


		/// <summary>
		/// All three cards are given the same leader data. Show calls this right after storing it,
		/// so the cards never read an older drone.
		/// </summary>
		public void SettingSkinCards()
		{
			BBDebug.Log("1:" + leaderDroenData.isAvailableSkin1);
			BBDebug.Log("2:" + leaderDroenData.isAvailableSkin2);
			BBDebug.Log("3:" + leaderDroenData.isAvailableSkin3);

			cp_skinCard1.InitSkinCard(leaderDroenData);
			cp_skinCard2.InitSkinCard(leaderDroenData);
			cp_skinCard3.InitSkinCard(leaderDroenData);

		}
		
		/// <summary>
		/// The data must be stored before SettingSkinCards, which fills the cards from it. The
		/// panel then pops from half to full size over 0.4 seconds.
		/// </summary>
		public void Show(DroneInfoData _leaderDroneData)
		{
			leaderDroenData	= _leaderDroneData;

			gameObject.SetActive(true);

			cp_soundManager.effectPopupOpen();

			SettingSkinCards();

			panelSkinOBJ.transform.localScale	= new Vector3(0.5f,0.5f,1.0f);
			BBActionForTime bbScaleTo			= cp_ActionManager.BBAction_ScaleTo(panelSkinOBJ, 0.4f, 0, new Vector3(1f,1f,1f), EaseType.EaseOutBounce);
			bbScaleTo.RunAction();
		}
		
		public void Hide()
		{
			gameObject.SetActive(false);
		}


		public void PushedSkin1Buy()
		{
			// 아직 존재하지 않는 스킨이다!!
			
		}

		/// <summary>
		/// With fewer artifacts than DF.SKIN2_PURCHASE_EXPENSE, only a lack toast shows and nothing
		/// changes. Otherwise the count minus the expense is saved, so holding exactly the expense
		/// leaves zero. Skin2 is unlocked and selected at once, and only card 2 is refreshed.
		/// </summary>
		public void PushedSkin2Buy()
		{
			cp_soundManager.effectButtonClick();

			int	haveArtifactCount		= FileDataManager.GetArtifactCount();
			if (haveArtifactCount < DF.SKIN2_PURCHASE_EXPENSE)	{
				BBDebug.Log("스킨2을 구매하는데 유물이 부족하다");
				BBUtilManager.ShowToastMessage(TextLocalManager.GetText("ArtifactLack"));
			}
			else
			{
				BBDebug.Log("스킨2을 구매하는데 유물이 충분하다   스킨을 구매!!");
				
				cp_baseLayer.isChangeInfo		= true;
				
				FileDataManager.SetArtifactCount(haveArtifactCount - DF.SKIN2_PURCHASE_EXPENSE);
				
				
				leaderDroenData.isAvailableSkin2 		= true;
				leaderDroenData.selectedSkinKindOf		= GlobalConfig.SkinKindOf.Skin2;
				FileDataManager.EditHaveLeaderDroneData(leaderDroenData, false);
				
				cp_skinCard2.InitSkinCard(leaderDroenData);
				
				BBUtilManager.ShowToastMessage(TextLocalManager.GetText("BuySkinSuccess"));

			}
			
		}

		/// <summary>
		/// Same flow as the skin 2 purchase, using DF.SKIN3_PURCHASE_EXPENSE, availability flag 3
		/// and card 3.
		/// </summary>
		public void PushedSkin3Buy()
		{
			cp_soundManager.effectButtonClick();

			int	haveArtifactCount		= FileDataManager.GetArtifactCount();
			if (haveArtifactCount < DF.SKIN3_PURCHASE_EXPENSE)
			{
				BBDebug.Log("스킨3을 구매하는데 유물이 부족하다");
				BBUtilManager.ShowToastMessage(TextLocalManager.GetText("ArtifactLack"));
			}else{
				BBDebug.Log("스킨3을 구매하는데 유물이 충분하다   스킨을 구매!!");
				
				cp_baseLayer.isChangeInfo		= true;
				
				FileDataManager.SetArtifactCount(haveArtifactCount - DF.SKIN3_PURCHASE_EXPENSE);

				leaderDroenData.isAvailableSkin3 			= true;
				leaderDroenData.selectedSkinKindOf			= GlobalConfig.SkinKindOf.Skin3;
				FileDataManager.EditHaveLeaderDroneData(leaderDroenData, false);
				
				cp_skinCard3.InitSkinCard(leaderDroenData);
				
				BBUtilManager.ShowToastMessage(TextLocalManager.GetText("BuySkinSuccess"));
            }
			
		}

		/// <summary>
		/// The selection is saved at once, but no card is refreshed, so the cards keep their
		/// earlier display until Show runs again.
		/// </summary>
		public void PushedSkin1Change()
		{
			cp_soundManager.effectButtonClick();			
			leaderDroenData.selectedSkinKindOf	= GlobalConfig.SkinKindOf.Skin1;
			FileDataManager.EditHaveLeaderDroneData(leaderDroenData, false);
			BBDebug.Log("스킨체인지");
		}

		public void PushedSkin2Change()
		{
			cp_soundManager.effectButtonClick();			
			leaderDroenData.selectedSkinKindOf	= GlobalConfig.SkinKindOf.Skin2;
			FileDataManager.EditHaveLeaderDroneData(leaderDroenData, false);
			BBDebug.Log("스킨체인지");
		}

		public void PushedSkin3Change()
		{
			cp_soundManager.effectButtonClick();			
			leaderDroenData.selectedSkinKindOf	= GlobalConfig.SkinKindOf.Skin3;
			FileDataManager.EditHaveLeaderDroneData(leaderDroenData, false);
			BBDebug.Log("스킨체인지");
		}

		public void PushedCloseButton()
		{
			cp_soundManager.effectButtonClick();			
			Hide();
		}

    }
