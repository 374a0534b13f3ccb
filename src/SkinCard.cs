/*
 * Sets up one skin card in a skin-selection screen. Awake finds the atlas manager, then
 * InitSkinCard takes the leader drone's data. It reads the availability flag for this card's skin
 * slot and shows exactly one of three things: the change button, the buy button or the lock mark.
 * It then draws the portrait through the atlas manager.
 */
using UnityEngine;

/// <summary>
/// スキンカードの制御
/// </summary>
public class SkinCard : MonoBehaviour
{
	public GameObject buttonOfChangeOBJ; //ボタンのゲームオブジェクト
	public GameObject buttonOfBuyOBJ;
	public GameObject lockOBJ; //鍵マークのゲームオブジェクト
	
	
	public UISprite cp_fullshotSprite; //立ち絵のスプライトコンポーネント 

	
	public GameObject disableBuyButtonPivotOBJ;

	public GlobalConfig.SkinKindOf MS_kindOfSkin; //このカードのスキンの種類（Skin1/2/3）

	public bool isCanAvailable; //利用可能状態かどうかのブール値
	
	public GlobalConfig.DroneKindOf kindOfDrone; //ドローンの種類
	public bool isLock; //ロック状態かどうかのブール値
	
	private DroneInfoData leaderDroneData; //リーダードローンのデータコンポーネント
	
	public AtlasBoxManager cp_atlasBoxManager; //アトラスボックスのマネージャー
	
	//----------------------------------------- 
	
	void Awake()
	{
		// Needs an object tagged AtlasBoxManager in the scene; if none is found, this throws
		// before InitSkinCard can run.
		cp_atlasBoxManager = GameObject.FindGameObjectWithTag("AtlasBoxManager").GetComponent<AtlasBoxManager>();
	}
	
	
	
	//-----------------------------------------
	
	//スキンカードの初期化処理（データコンポーネントを送り、立ち絵を変更する）
	public void InitSkinCard(DroneInfoData _leaderDroneData)
	{
		leaderDroneData = _leaderDroneData;
		
		//使用可能状態のブール値をセットする
		if(MS_kindOfSkin == GlobalConfig.SkinKindOf.Skin1)
		{
			isCanAvailable = _leaderDroneData.isAvailableSkin1;
		}
		else if(MS_kindOfSkin == GlobalConfig.SkinKindOf.Skin2)
		{
			isCanAvailable = _leaderDroneData.isAvailableSkin2;
		}
		else if(MS_kindOfSkin == GlobalConfig.SkinKindOf.Skin3)
		{
			isCanAvailable = _leaderDroneData.isAvailableSkin3;	
		}
		
		//カードに描かれているドローンの種類をセットする
		kindOfDrone = _leaderDroneData.kindOfDrone;


		
		//利用可能状態なら、「変更ボタン」を表示し「鍵マーク」を非表示にする
		if(isCanAvailable == true)
		{
			buttonOfBuyOBJ.SetActive(false);
			buttonOfChangeOBJ.SetActive(true);
			disableBuyButtonPivotOBJ.SetActive(false);

			isLock = false;
			lockOBJ.SetActive(false);
		}
		//利用不可能状態なら
		else
		{
			//リーダードローンレベルが3以下なら「鍵マーク」を表示する。
			if(_leaderDroneData.droneLevel < 4)
			{
				isLock = true;
				lockOBJ.SetActive(true);
				
				buttonOfBuyOBJ.SetActive(false);
				buttonOfChangeOBJ.SetActive(false);
				disableBuyButtonPivotOBJ.SetActive(true);
			}
			//リーダードローンレベルが4以上なら「購入ボタン」を表示する
			else
			{
				isLock = false;
				lockOBJ.SetActive(false);
				

				buttonOfBuyOBJ.SetActive(true);
				buttonOfChangeOBJ.SetActive(false);
				disableBuyButtonPivotOBJ.SetActive(false);
			}
		}
		
		
		//----------
		//立ち絵を初期化する
		if(MS_kindOfSkin == GlobalConfig.SkinKindOf.Skin1)
		{
			cp_atlasBoxManager.SetLeaderDroneFullshotImage(kindOfDrone, _leaderDroneData.droneLevel, MS_kindOfSkin, cp_fullshotSprite);
		}
		else if(MS_kindOfSkin == GlobalConfig.SkinKindOf.Skin2)
		{
			// Skin2 and Skin3 portraits always use level 4, while Skin1 follows the drone's
			// current level.
			cp_atlasBoxManager.SetLeaderDroneFullshotImage(kindOfDrone, 4, MS_kindOfSkin, cp_fullshotSprite);
		}
		else if(MS_kindOfSkin == GlobalConfig.SkinKindOf.Skin3)
		{
			cp_atlasBoxManager.SetLeaderDroneFullshotImage(kindOfDrone, 4, MS_kindOfSkin, cp_fullshotSprite);
		}


		cp_fullshotSprite.MakePixelPerfect();
		
		//立ち絵の画像を少し縮小させる
		cp_fullshotSprite.transform.localScale = cp_fullshotSprite.transform.localScale * 0.7f;
	}


} //class
