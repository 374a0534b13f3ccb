/*
 * Keeps the six drone slots of the player's attack team beside the board. Slot 0 holds the leader
 * drone, and slots 1 to 5 hold team drones loaded from the saved player data. SettingDroneTiles
 * fills the slots. The other methods then read each slot's empty flag, activation state and team
 * position to total attack and defence, classify the attack set and pick random soldier tiles. The
 * link methods compare board tiles from the GameManager's tile layer, which is found in Awake, so
 * they must run after Awake.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MyDroneTilesLayer : MonoBehaviour {
	
	// [편대차량 섭타입]
	public enum TeamAttackSetType {
	    /// <summary>
	    /// GetAttackSetType returns one of these three values, and Soldiers is also its result when
	    /// no slot is activated.
	    /// </summary>
	    LeaderDroneSoloAttack   =   0,
        LeaderDroneAndSoldiers  =   1,
        Soldiers                =   2
	}
	
	/// <summary>
	/// Indexed by slot. Index 0 is always treated as the leader by GetLeaderDroneTile, and
	/// SettingDroneTiles writes indices 0 to 5, so the list needs at least six entries.
	/// </summary>
	public List<DroneTile> arrayOfDroneTiles;
	/// <summary>
	/// Link k is set from arrive tiles k and k+1 in SettingLinkBetweenDrones, so entries 0 to 4 are
	/// used.
	/// </summary>
	public List<tk2dSpriteAnimator> arrayOfLinks;
	/// <summary>
	/// Parallel to arrayOfDroneTiles: entry i is set from the board tile at matrix (i, 4) in
	/// CheckAndSettingBottomLinks.
	/// </summary>
	public List<tk2dSpriteAnimator> arrayOfLinksBottom;
	/// <summary>
	/// Parallel to arrayOfDroneTiles: entry i is set from the board tile at matrix (i, 0) in
	/// CheckAndSettingBatterymanLinks.
	/// </summary>
	public List<tk2dSpriteAnimator> arrayOfLinksBatteryman;
	
	GameManager cp_gameManager;	

	// Use this for initialization
	void Awake () {
		// Looked up once here. The link methods reach the board through cp_tileLayer on this
		// reference, so an object tagged GameManager must exist when this component wakes.
		cp_gameManager   = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// At the start of the player's turn every Activated slot goes back to Normal, and slots in any
	/// other state keep that state.
	/// </summary>
	public void InitDroneTiles_ForStartMyTurn () {
		foreach(DroneTile tile in arrayOfDroneTiles) {
			if(tile.stateOfDrone == DroneTile.StateOfDroneTile.Activated) {
				tile.ChangeDroneTileState(DroneTile.StateOfDroneTile.Normal);
			}
		}
	}
	
	public void SettingDroneTiles () {
		
		BBDebug.Log("####### SettingDroneTiles ##########");
		
		PlayerInfoData playerData = FileDataManager.GetPlayerUserInfoData();


		
		// 리더드론 타일 셋팅
        DroneInfoData droneDataLeader = FileDataManager.GetLeaderDroneDataWithUUID(playerData.uuidOfSelectedAttakLeaderDrone);
		// The leader slot is passed true as the second argument only when no leader data came back
		// for the selected UUID.
		DroneTile tileLeader   = arrayOfDroneTiles[0];
		tileLeader.InitDroneTile(droneDataLeader, droneDataLeader == null);

        // Team slots 1 to 5 all follow this pattern: a null or empty UUID gives the slot null data
        // and true, and otherwise the drone is looked up by UUID and passed with false.
        if (playerData.uuidOfAtckTeamDrone1 != null && playerData.uuidOfAtckTeamDrone1 != string.Empty)
        {
            DroneInfoData droneDataTeam1 = FileDataManager.GetDroneDataWithUUID(playerData.uuidOfAtckTeamDrone1);
            DroneTile tileTeam1 = arrayOfDroneTiles[1];
            tileTeam1.InitDroneTile(droneDataTeam1, false);
        }
        else
        {
            DroneTile tileTeam1 = arrayOfDroneTiles[1];
            tileTeam1.InitDroneTile(null, true);
        }
        if (playerData.uuidOfAtckTeamDrone2 != null && playerData.uuidOfAtckTeamDrone2 != string.Empty)
        {
            DroneInfoData droneDataTeam2 = FileDataManager.GetDroneDataWithUUID(playerData.uuidOfAtckTeamDrone2);
            DroneTile tileTeam2 = arrayOfDroneTiles[2];
            tileTeam2.InitDroneTile(droneDataTeam2, false);
        }
        else
        {
            DroneTile tileTeam2 = arrayOfDroneTiles[2];
            tileTeam2.InitDroneTile(null, true);
        }
        if (playerData.uuidOfAtckTeamDrone3 != null && playerData.uuidOfAtckTeamDrone3 != string.Empty)
        {
            DroneInfoData droneDataTeam3 = FileDataManager.GetDroneDataWithUUID(playerData.uuidOfAtckTeamDrone3);
            DroneTile tileTeam3 = arrayOfDroneTiles[3];
            tileTeam3.InitDroneTile(droneDataTeam3, false);
        }
        else
        {
            DroneTile tileTeam3 = arrayOfDroneTiles[3];
            tileTeam3.InitDroneTile(null, true);
        }
        if (playerData.uuidOfAtckTeamDrone4 != null && playerData.uuidOfAtckTeamDrone4 != string.Empty)
        {
            DroneInfoData droneDataTeam4 = FileDataManager.GetDroneDataWithUUID(playerData.uuidOfAtckTeamDrone4);
            DroneTile tileTeam4 = arrayOfDroneTiles[4];
            tileTeam4.InitDroneTile(droneDataTeam4, false);
        }
        else
        {
            DroneTile tileTeam4 = arrayOfDroneTiles[4];
            tileTeam4.InitDroneTile(null, true);
        }
        if (playerData.uuidOfAtckTeamDrone5 != null && playerData.uuidOfAtckTeamDrone5 != string.Empty)
        {
            DroneInfoData droneDataTeam5 = FileDataManager.GetDroneDataWithUUID(playerData.uuidOfAtckTeamDrone5);
            DroneTile tileTeam5 = arrayOfDroneTiles[5];
            tileTeam5.InitDroneTile(droneDataTeam5, false);
        }
        else
        {
            DroneTile tileTeam5 = arrayOfDroneTiles[5];
            tileTeam5.InitDroneTile(null, true);
        }
	}
	
	public void SettingLinkBetweenDrones () {
		// Needs at least six arrive tiles. Each adjacent pair, (0,1) through (4,5), decides one
		// link; for example, connected arrive tiles 2 and 3 make link 2 play the active animation.
		List<Tile> allArriveTiles = cp_gameManager.cp_tileLayer.GetAllArriveTiles();
		
		if(cp_gameManager.cp_tileLayer.IsConnectEachOtherTile(allArriveTiles[0], allArriveTiles[1]) == true ) {
			arrayOfLinks[0].Play("DroneTiles_Link_Active");
		}
		else {
			arrayOfLinks[0].Play("DroneTiles_Link_Deactive");
		}
		
		if(cp_gameManager.cp_tileLayer.IsConnectEachOtherTile(allArriveTiles[1], allArriveTiles[2]) == true ) {
			arrayOfLinks[1].Play("DroneTiles_Link_Active");
		}
		else {
			arrayOfLinks[1].Play("DroneTiles_Link_Deactive");
		}
		
		if(cp_gameManager.cp_tileLayer.IsConnectEachOtherTile(allArriveTiles[2], allArriveTiles[3]) == true ) {
			arrayOfLinks[2].Play("DroneTiles_Link_Active");
		}
		else {
			arrayOfLinks[2].Play("DroneTiles_Link_Deactive");
		}
		
		if(cp_gameManager.cp_tileLayer.IsConnectEachOtherTile(allArriveTiles[3], allArriveTiles[4]) == true ) {
			arrayOfLinks[3].Play("DroneTiles_Link_Active");
		}
		else {
			arrayOfLinks[3].Play("DroneTiles_Link_Deactive");
		}
		
		if(cp_gameManager.cp_tileLayer.IsConnectEachOtherTile(allArriveTiles[4], allArriveTiles[5]) == true ) {
			arrayOfLinks[4].Play("DroneTiles_Link_Active");
		}
		else {
			arrayOfLinks[4].Play("DroneTiles_Link_Deactive");
		}
	}
	
	/// <summary>
	/// Because of the break, only the first slot whose team position matches is changed, and no
	/// match changes nothing.
	/// </summary>
	public void ChangeDroneTileState ( DroneTile.AttackTeamPos _attackTeamPos, DroneTile.StateOfDroneTile _stateOfDroneTile ) {
		foreach(DroneTile tile in arrayOfDroneTiles) {
			if(tile.teamPos == _attackTeamPos) {
				tile.ChangeDroneTileState(_stateOfDroneTile);
				break;
			}
		}
	}
	
	/// <summary>
	/// The leader is recognised by reference equality with slot 0. Example: leader and slot 3
	/// activated gives LeaderDroneAndSoldiers, only slot 3 activated gives Soldiers, and nothing
	/// activated also gives Soldiers because the default is kept.
	/// </summary>
	public TeamAttackSetType GetAttackSetType () {
		TeamAttackSetType type = TeamAttackSetType.Soldiers;
		
		bool isExistLeaderDroneTile         = false;
		bool isExistActiveExceptLeaderDrone = false;
		foreach(DroneTile tile in arrayOfDroneTiles) {
			if(tile.stateOfDrone != DroneTile.StateOfDroneTile.Activated) {
				continue;
			}
			else if(tile == GetLeaderDroneTile()) {
				isExistLeaderDroneTile = true;
			}
			else {
				isExistActiveExceptLeaderDrone = true;
			}
		}
		
		if(isExistLeaderDroneTile == true && isExistActiveExceptLeaderDrone == true) {
			type = TeamAttackSetType.LeaderDroneAndSoldiers;
		}
		else if(isExistLeaderDroneTile == true) {
			type = TeamAttackSetType.LeaderDroneSoloAttack;
		}
		else if(isExistActiveExceptLeaderDrone == true) {
			type = TeamAttackSetType.Soldiers;
		}
		
		return type;
	}
	
	/// <summary>
	/// The result depends only on the Activated state: true when the slot at this zero-based index
	/// is Activated, false otherwise.
	/// </summary>
	public bool IsPowerOnDroneTile ( int _index_Start0 ) {
		bool returnValue = false;
		
		DroneTile tile = arrayOfDroneTiles[_index_Start0];
		if(tile.isEmpty == true) {
			returnValue = false;
		}
		
		if(tile.stateOfDrone == DroneTile.StateOfDroneTile.Activated) {
			returnValue = true;
		}
		
		return returnValue;
	}
		
	/// <summary>
	/// Empty slots are skipped before their drone data is read. For example, activated slots with
	/// dmg 10 and 5 give 15.
	/// </summary>
	public int GetTotalAtkValueByCurrentActivateDroneTiles () {
		int returnValue = 0;
		foreach(DroneTile tile in arrayOfDroneTiles) {
			if(tile.isEmpty == true) continue;
			
			if(tile.stateOfDrone == DroneTile.StateOfDroneTile.Activated) {
				returnValue += tile.droneInfoData.dmg;
			}
		}
		
		return returnValue;
	}
	
	/// <summary>
	/// Follows the same rule as the attack total but sums def instead of dmg.
	/// </summary>
	public int GetTotalDefValueByCurrentActivateDroneTiles () {
		int returnValue = 0;
		foreach(DroneTile tile in arrayOfDroneTiles) {
			if(tile.isEmpty == true) continue;
			
			if(tile.stateOfDrone == DroneTile.StateOfDroneTile.Activated) {
				returnValue += tile.droneInfoData.def;
			}
		}
		
		return returnValue;
	}
	
	public DroneTile GetLeaderDroneTile () {
		return arrayOfDroneTiles[0];
	}
	
	/// <summary>
	/// Returns the first slot in list order with the given team position, or null if none matches.
	/// </summary>
	public DroneTile GetDroneTileWithAttackTeamPos( DroneTile.AttackTeamPos _teamPos ) {
		foreach(DroneTile tile in arrayOfDroneTiles) {
			if(tile.teamPos == _teamPos) {
				return tile;
			}
		}
		
		return null;
	}

    public DroneTile GetRandomSoldierDroneTile()
    {
        // not empty인 녀석 찾아오기..!
        List<DroneTile> notEmptyTiles = GetNotEmptyDroneTiles();
        // Non-empty slots keep list order, so a count of 1 with the leader present means only the
        // leader is left, and null comes back. Otherwise the integer Random.Range excludes its
        // upper bound: with four non-empty slots the pick is index 1, 2 or 3, never the leader at
        // 0.
        if (notEmptyTiles.Count == 1)
        {
            return null;
        }

        // 리더드론이 항상 0번임!!
        return notEmptyTiles[UnityEngine.Random.Range(1, notEmptyTiles.Count)];
    }

    /// <summary>
    /// 병사드론을 랜덤하게 최대 2기를얻어온다
    /// </summary>
    /// <returns></returns>
    public List<DroneTile> GetRandomSoldierDrones2Tile()
    {
        // not empty인 녀석들 찾아오기..!
        List<DroneTile> notEmptyTiles = GetNotEmptyDroneTiles();
        BBDebug.Log("병사드론을 랜덤하게 최대 2기를얻어온다");
        List<DroneTile> resultTiles = new List<DroneTile>();
        // With one non-empty slot the list comes back empty. With two, only the first non-leader
        // slot is returned.
        if (notEmptyTiles.Count == 1)
        {
            return resultTiles;
        }
        else if(notEmptyTiles.Count == 2)
        {
            foreach (DroneTile tile in notEmptyTiles)
            {
                if (tile.teamPos != DroneTile.AttackTeamPos.LeaderDronePos)
                {
                    resultTiles.Add(tile);
                    return resultTiles; 
                }
                
            }
        }
        
        // 리더드론이 항상 0번임!!
        while (resultTiles.Count != 2)
        {
            // Draws indices 1 to Count-1 until two distinct non-leader slots are collected. With
            // three non-empty slots the result is always the slots at indices 1 and 2, in random
            // order.
            DroneTile tempTile = notEmptyTiles[UnityEngine.Random.Range(1, notEmptyTiles.Count)];
            if (tempTile.teamPos != DroneTile.AttackTeamPos.LeaderDronePos)
            {
                if (!resultTiles.Contains(tempTile))
                {
                    resultTiles.Add(tempTile);
                }
            }
        }

        return resultTiles;
    }
	
	// 해당위치에 드론타일이 비어있는지 체크,,
	public bool IsEmptyDroneTile( int _index_start0 ) {
		
		// The index is zero-based, with 0 being the leader slot.
		DroneTile tile = arrayOfDroneTiles[_index_start0];
		
		return tile.isEmpty;
	}
	
	/// <summary>
	/// Keeps the order of arrayOfDroneTiles, which both random soldier pickers rely on to find the
	/// leader at index 0.
	/// </summary>
	public List<DroneTile> GetNotEmptyDroneTiles () {
		List<DroneTile> list = new List<DroneTile>();
		
		foreach(DroneTile tile in arrayOfDroneTiles) {
			if(tile.isEmpty == false) {
				list.Add(tile);
			}
		}
		
		return list;
	}
	
	/// <summary>
	/// Only non-empty slots are updated, so an empty slot's bottom link keeps whatever animation it
	/// last played. Slot i is checked against the top gate of the board tile at matrix (i, 4).
	/// </summary>
	public void CheckAndSettingBottomLinks () {
		for(int i=0; i<arrayOfDroneTiles.Count; ++i) {
			DroneTile droneTile = arrayOfDroneTiles[i];
			if(droneTile.isEmpty == true) {
				continue;
			}
			
			Tile currentTile = cp_gameManager.cp_tileLayer.GetTileWithMatrix( new Vector2( i, 4 ) );
			if(currentTile.isOpenGateTop == true) {
				tk2dSpriteAnimator bottomLink = arrayOfLinksBottom[i];
				bottomLink.Play("DroneTiles_Link_Active");
			}
			else {
				tk2dSpriteAnimator bottomLink = arrayOfLinksBottom[i];
				bottomLink.Play("DroneTiles_Link_Deactive");
			}
		}
	}
	
	/// <summary>
	/// Mirrors the bottom links: slot i checks the bottom gate of the board tile at matrix (i, 0)
	/// and sets arrayOfLinksBatteryman[i].
	/// </summary>
	public void CheckAndSettingBatterymanLinks () {
		for(int i=0; i<arrayOfDroneTiles.Count; ++i) {
			DroneTile droneTile = arrayOfDroneTiles[i];
			if(droneTile.isEmpty == true) {
				continue;
			}
			
			Tile currentTile = cp_gameManager.cp_tileLayer.GetTileWithMatrix( new Vector2( i, 0 ) );
			if(currentTile.isOpenGateBottom == true) {
				tk2dSpriteAnimator bottomLink = arrayOfLinksBatteryman[i];
				bottomLink.Play("DroneTiles_Link_Active");
			}
			else {
				tk2dSpriteAnimator bottomLink = arrayOfLinksBatteryman[i];
				bottomLink.Play("DroneTiles_Link_Deactive");
			}
		}
	}
}
