/*
 * Drives one zone icon on the map: Start runs an endless up-and-down bob, and SetLockState
 * switches the icon between its locked and unlocked look. The sprite swap looks up the ids of the
 * normal and crash icons by name in the sprite's collection and maps the current id to a crash
 * variant where a rule applies.
 */
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;

public class MissionZone : MonoBehaviour {

	//=========================================================
	// Definition
	//=========================================================
	
	//=========================================================
	// Member Variable
	//=========================================================
	//------------------------------------
	public GlobalConfig.MissionZoneKindOf kindOfMissionZone;
	
	//------------------------------------
	public bool isLock;
	
	//------------------------------------
	public GameObject lockGrilOBJ;
	public GameObject buttonOfZoominOBJ;
	
	//------------------------------------
	public tk2dSprite islandSprite;
	//------------------
	public GameObject touchFingerOBJ;
	//------------------
	private BBActionManager cp_actionManager;

	//=========================================================
	// Member Function
	//=========================================================
	//------------------------------------
	private void Awake () 
	{
		cp_actionManager = BBActionManager.shared ();
	}
	
	//------------------------------------
	private void Start () 
	{
		// One cycle moves down 30 units over 1 s and back up 30, ending where it began, so
		// repeated cycles do not drift.
		BBActionForTime _BBAction_MoveDown = cp_actionManager.BBAction_MoveBy (this.gameObject, 1f, 0f, new Vector3 (0f, -30f, 0f), EaseType.EaseInQuad);
		BBActionForTime _BBAction_MoveUp = cp_actionManager.BBAction_MoveBy (this.gameObject, 1f, 0f, new Vector3 (0f, 30f, 0f), EaseType.EaseOutQuad);
		BBActionSequence _BBActionSeq = cp_actionManager.BBAction_Sequence (new BBActionForTime[]{_BBAction_MoveDown, _BBAction_MoveUp});
		_BBActionSeq.SetLoopCount (-1);
		_BBActionSeq.RunAction ();
	}
	
	//------------------------------------
	private void Update () 
	{
		
	}
	
	//------------------------------------
	public void SetLockState (bool _isLock)
	{
		BBDebug.Log ("########################################################################");
		isLock = _isLock;
		
		// Ids are looked up by name on every call, from the collection the island sprite currently
		// uses.
		int ISLAND_GLUON_ID		= islandSprite.GetSpriteIdByName("island_icon_gluon");
		int ISLAND_BOSON_ID		= islandSprite.GetSpriteIdByName("island_icon_boson");		
		int ISLAND_PHOTON_ID	= islandSprite.GetSpriteIdByName("island_icon_photon");
		int ISLAND_GRAVITON_ID	= islandSprite.GetSpriteIdByName("island_icon_graviton");	

		int CRASH_ISLAND_GLUON_ID	= islandSprite.GetSpriteIdByName("crash_island_icon_gluon");
		int CRASH_ISLAND_BOSON_ID	= islandSprite.GetSpriteIdByName("crash_island_icon_boson");
		int CRASH_ISLAND_PHOTON_ID	= islandSprite.GetSpriteIdByName("crash_island_icon_photon");
		int CRASH_ISLAND_GRAVITON_ID= islandSprite.GetSpriteIdByName("crash_island_icon_graviton");
		
		BBDebug.Log (" ####### ISLAND_PHOTON_ID = " + ISLAND_PHOTON_ID);
		BBDebug.Log (" ####### ISLAND_GRAVITON_ID = " + ISLAND_GRAVITON_ID);
		BBDebug.Log (" ####### ISLAND_GLUON_ID = " + ISLAND_GLUON_ID);
		BBDebug.Log (" ####### ISLAND_BOSON_ID = " + ISLAND_BOSON_ID);
		
		BBDebug.Log (" ####### CRASH_ISLAND_PHOTON_ID = " + CRASH_ISLAND_PHOTON_ID);
		BBDebug.Log (" ####### CRASH_ISLAND_GRAVITON_ID = " + CRASH_ISLAND_GRAVITON_ID);
		BBDebug.Log (" ####### CRASH_ISLAND_GLUON_ID = " + CRASH_ISLAND_GLUON_ID);
		BBDebug.Log (" ####### CRASH_ISLAND_BOSON_ID = " + CRASH_ISLAND_BOSON_ID);
		
		if (isLock == true)
		{
			buttonOfZoominOBJ.SetActive (false);
			lockGrilOBJ.SetActive (true);
			// The half-grey tint marks the zone as locked; unlocking restores full white.
			islandSprite.color = new Color (0.5f, 0.5f, 0.5f, 1f);
			
			// The current sprite is mapped to its crash variant. If it matches none of the four
			// normal icons, SetSprite is called with the unchanged id.
			int mapId = islandSprite.spriteId;
			
			BBDebug.Log ("##########islandSprite.spriteId = " + islandSprite.spriteId);
			
			if (mapId == ISLAND_GLUON_ID)
			{
				mapId = CRASH_ISLAND_GLUON_ID;
			}
			else if (mapId == ISLAND_BOSON_ID)
			{
				mapId = CRASH_ISLAND_BOSON_ID;
			}
			else if (mapId == ISLAND_PHOTON_ID)
			{
				mapId = CRASH_ISLAND_PHOTON_ID;
			}
			else if (mapId == ISLAND_GRAVITON_ID)
			{	
				mapId = CRASH_ISLAND_GRAVITON_ID;
			}
			islandSprite.SetSprite(mapId);
		}
		else
		{
			PlayerInfoData playerInfo = FileDataManager.GetPlayerUserInfoData ();
			int mapId = islandSprite.spriteId;
			
			// Unlocking picks the sprite by the player's progressMissionGroupNumber. At 1 or
			// below, the photon crash icon is set whatever the current sprite. At 2, 3 or 4, only
			// a graviton, gluon or boson icon, in that order, becomes its crash variant. Above 4
			// the sprite is left alone. For example, at 3 a gluon icon turns crashed while a boson
			// icon stays as it is.
			if (playerInfo.progressMissionGroupNumber <= 1)
			{
				islandSprite.SetSprite(CRASH_ISLAND_PHOTON_ID);
			}
			else if (playerInfo.progressMissionGroupNumber == 2)
			{
				if( mapId == ISLAND_GRAVITON_ID )
				{
					islandSprite.SetSprite(CRASH_ISLAND_GRAVITON_ID);
				}
			}
			else if (playerInfo.progressMissionGroupNumber == 3)
			{
				if( mapId == ISLAND_GLUON_ID )
				{
					islandSprite.SetSprite(CRASH_ISLAND_GLUON_ID);
				}
			}
			else if (playerInfo.progressMissionGroupNumber == 4)
			{
				if( mapId == ISLAND_BOSON_ID )
				{
					islandSprite.SetSprite(CRASH_ISLAND_BOSON_ID);
				}
			}
			
			buttonOfZoominOBJ.SetActive (true);
			lockGrilOBJ.SetActive (false);
			islandSprite.color = new Color (1f, 1f, 1f, 1f);
		}
	}
}
