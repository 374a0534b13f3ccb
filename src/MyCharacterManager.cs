/*
 * Builds the player's side of a battle: a leader drone character, five soldier characters, a
 * shared AP/DEF pool and group animations. InitMyCharacters sets up soldier characters from the
 * non-empty tiles 1–5 of the GameManager's drone tile layer and keeps them in a list. It then sums
 * life and def from the leader and the five team drones in saved player data into the maximum and
 * current values. ApplyApAndDefByBoostEffects later scales the maxima by the UI boost percentages
 * and refills the current values. The attack coroutines animate the leader and the listed
 * soldiers, and the no-move methods target one character by position 0–5.
 */
using UnityEngine;
using System.Collections;

public class MyCharacterManager : MonoBehaviour {

	public CharacterDrone cp_myCharacterDrone;
	public CharacterDrone cp_soldierDrone1;
	public CharacterDrone cp_soldierDrone2;
	public CharacterDrone cp_soldierDrone3;
	public CharacterDrone cp_soldierDrone4;
	public CharacterDrone cp_soldierDrone5;

	/// <summary>
	/// Only the index 0 (leader) branches of StartNoMoveStartEffect and StartNoMoveClearEffect
	/// change this flag.
	/// </summary>
	public bool isNoMoveThisTurn = false;

	// ### 내 캐릭터의 체력(AP) ###
	public int maxAP = 0;
	public int currentAP = 0;
	
	// ### 내 캐릭터의 방어도(DEF) ###
	public int maxDEF = 0;
	public int currentDEF = 0;
	
	// ### 내 캐릭터의 원래 체력(AP) ### BoostEffect전을 위한 원래수치 저장용
	public int originalMaxAP;
	
	// ### 내 캐릭터의 원래 방어도(DEF) ###  BoostEffect전을 위한 원래수치 저장용
	public int originalMaxDEF;


	/// <summary>
	/// Holds the soldiers whose tile was non-empty at init, and drives the attack and jump
	/// animations. The list is never cleared, so a second InitMyCharacters call adds the same
	/// characters again and they animate twice.
	/// </summary>
	private System.Collections.Generic.List<CharacterDrone> arrayOfBatchedSoldierDrones=new System.Collections.Generic.List<CharacterDrone>();


	private GameManager cp_gameManager;


	void Awake() {
		
		// Must run before InitMyCharacters and the other methods, which all go through
		// cp_gameManager.
		cp_gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
		
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void InitMyCharacters() {

		transform.position = new Vector3(transform.position.x,transform.position.y,-100);

		// Tile indices 1–5 map to soldier drones 1–5, and index 0 is not read. The tile array
		// needs at least six entries. The leader character is set from saved data further down,
		// not from a tile.
		DroneTile droneTile1 = cp_gameManager.cp_myDroneTilesLayer.arrayOfDroneTiles[1] ;  // 솔져드론1
		if(	droneTile1.isEmpty == false   )
		{
			cp_soldierDrone1.SetDroneCharacter( droneTile1.droneInfoData.kindOfDrone ,droneTile1.droneInfoData.droneLevel , CharacterDrone.CharacterType.SoldierDrone ,CharacterDrone.KindOfTeam.OurDrone);
			arrayOfBatchedSoldierDrones.Add( cp_soldierDrone1  );
		}

		DroneTile droneTile2 = cp_gameManager.cp_myDroneTilesLayer.arrayOfDroneTiles[2] ;  // 솔져드론2
		if(	droneTile2.isEmpty == false   )
		{
			cp_soldierDrone2.SetDroneCharacter( droneTile2.droneInfoData.kindOfDrone ,droneTile2.droneInfoData.droneLevel ,CharacterDrone.CharacterType.SoldierDrone,CharacterDrone.KindOfTeam.OurDrone );
			arrayOfBatchedSoldierDrones.Add( cp_soldierDrone2  );
		}

		DroneTile droneTile3 = cp_gameManager.cp_myDroneTilesLayer.arrayOfDroneTiles[3] ;  // 솔져드론3
		if(	droneTile3.isEmpty == false   )
		{
			cp_soldierDrone3.SetDroneCharacter( droneTile3.droneInfoData.kindOfDrone ,droneTile3.droneInfoData.droneLevel ,CharacterDrone.CharacterType.SoldierDrone,CharacterDrone.KindOfTeam.OurDrone );
			arrayOfBatchedSoldierDrones.Add( cp_soldierDrone3  );
		}


		DroneTile droneTile4 = cp_gameManager.cp_myDroneTilesLayer.arrayOfDroneTiles[4] ;  // 솔져드론4
		if(	droneTile4.isEmpty == false   )
		{
			cp_soldierDrone4.SetDroneCharacter( droneTile4.droneInfoData.kindOfDrone ,droneTile4.droneInfoData.droneLevel ,CharacterDrone.CharacterType.SoldierDrone,CharacterDrone.KindOfTeam.OurDrone );
			arrayOfBatchedSoldierDrones.Add( cp_soldierDrone4  );
		}


		DroneTile droneTile5 = cp_gameManager.cp_myDroneTilesLayer.arrayOfDroneTiles[5] ;  // 솔져드론5
		if(	droneTile5.isEmpty == false   )
		{
			cp_soldierDrone5.SetDroneCharacter( droneTile5.droneInfoData.kindOfDrone ,droneTile5.droneInfoData.droneLevel ,CharacterDrone.CharacterType.SoldierDrone,CharacterDrone.KindOfTeam.OurDrone );
			arrayOfBatchedSoldierDrones.Add( cp_soldierDrone5  );
		}
		BBDebug.Log("### 솔져드론 배치개수 등록완료 :" + arrayOfBatchedSoldierDrones.Count);

		// Lookups that return null add nothing. Example: a leader with life 100 and def 20, plus
		// one team drone with life 50 and def 10, gives maxAP 150 and maxDEF 30.
		int tempSumAP=0;
		int tempSumDEF=0;

		// 출격기지에서 설정된 드론의 정보를 UserData에서 가져오기 
		PlayerInfoData myPlayerInfoData = FileDataManager.GetPlayerUserInfoData();

		// UiLayer에 스탯Data값 적용 
		DroneInfoData myLeaderDroneData= FileDataManager.GetLeaderDroneDataWithUUID( myPlayerInfoData.uuidOfSelectedAttakLeaderDrone);
		// Only the leader's character is set here. Soldier characters came from the tiles above,
		// while their stats come from the saved team entries below; the two are read separately.
		if( myLeaderDroneData != null )
		{
			cp_myCharacterDrone.SetDroneCharacter(myLeaderDroneData.kindOfDrone ,myLeaderDroneData.droneLevel ,CharacterDrone.CharacterType.LeaderDrone , CharacterDrone.KindOfTeam.OurDrone );
			tempSumAP = tempSumAP + myLeaderDroneData.life;  // 체력수치 적용
			tempSumDEF = tempSumDEF + myLeaderDroneData.def; // 방어수치 적용
		}

		DroneInfoData myDroneData1= FileDataManager.GetDroneDataWithUUID( myPlayerInfoData.uuidOfAtckTeamDrone1);
		if( myDroneData1 != null )
		{
			tempSumAP = tempSumAP + myDroneData1.life;  // 체력수치 적용
			tempSumDEF = tempSumDEF + myDroneData1.def; // 방어수치 적용
		}

		DroneInfoData myDroneData2= FileDataManager.GetDroneDataWithUUID( myPlayerInfoData.uuidOfAtckTeamDrone2);
		if( myDroneData2 != null )
		{
			tempSumAP = tempSumAP + myDroneData2.life;  // 체력수치 적용
			tempSumDEF = tempSumDEF + myDroneData2.def; // 방어수치 적용
		}
		
		DroneInfoData myDroneData3= FileDataManager.GetDroneDataWithUUID( myPlayerInfoData.uuidOfAtckTeamDrone3);
		if( myDroneData3 != null )
		{
			tempSumAP = tempSumAP + myDroneData3.life;  // 체력수치 적용
			tempSumDEF = tempSumDEF + myDroneData3.def; // 방어수치 적용				
		}
		
		DroneInfoData myDroneData4= FileDataManager.GetDroneDataWithUUID( myPlayerInfoData.uuidOfAtckTeamDrone4);
		if( myDroneData4 != null )
		{
			tempSumAP = tempSumAP + myDroneData4.life;  // 체력수치 적용
			tempSumDEF = tempSumDEF + myDroneData4.def; // 방어수치 적용
		}
		
		DroneInfoData myDroneData5= FileDataManager.GetDroneDataWithUUID( myPlayerInfoData.uuidOfAtckTeamDrone5);
		if( myDroneData5 != null )
		{
			tempSumAP = tempSumAP + myDroneData5.life;  // 체력수치 적용
			tempSumDEF = tempSumDEF + myDroneData5.def; // 방어수치 적용
		}

		// Current and original values all start equal to the sums. The original values keep the
		// pre-boost totals and are not read anywhere in this class.
		maxAP = tempSumAP;
		maxDEF = tempSumDEF;

		currentAP = maxAP;   // 현재체력은 최대체력 과  같도록  글로벌변수 초기화 
		currentDEF = maxDEF; // 현재방어력은 최대방어력 과 같도록 글로벌변수 초기화

		originalMaxAP = maxAP;   // 원래의 max체력
		originalMaxDEF = maxDEF; // 원래의 max방어력

	}


	/// <summary>
	/// Assigns the maxima back to themselves unchanged, so the only effect is to refill currentAP
	/// and currentDEF.
	/// </summary>
	public void ApplyApAndDefByAppedEffectOfDrones()
	{

		int tempMaxAP = this.maxAP;
		int tempMaxDEF = this.maxDEF;

		//################ AP.DEF 타입에 의한 적용  #############

		BBDebug.Log("드론장착 효과적용전 최대수치 AP,DEF최초상태  AP:"+tempMaxAP + " DEF:"+tempMaxDEF);
		
		
		this.maxAP =  tempMaxAP;
		this.maxDEF = tempMaxDEF;
		
		// 현재의 체력도 최고치와 같다 , 현재 방어력도 최고치와 같다.
		this.currentAP = this.maxAP;
		this.currentDEF = this.maxDEF;
		

		BBDebug.Log("드론장착 효과적용전 최대수치 AP,DEF최종확인~  AP:"+this.maxAP + " DEF:"+this.maxDEF);


	}

	/// <summary>
	/// Boosts build on the current maxima rather than originalMaxAP and originalMaxDEF, so calling
	/// this twice compounds them.
	/// </summary>
	public void ApplyApAndDefByBoostEffects()
	{
		BBDebug.Log("적용전입니다 AP,DEF최종 측정상태  AP:" + this.maxAP + " DEF :" + this.maxDEF);
		if(cp_gameManager.cp_gameUiLayer.percentOfApBoost != 0) 
		{
			// The fraction is truncated toward zero. Example: with maxAP 155 and a 10% boost, 15.5
			// becomes 15 and maxAP becomes 170. A negative percentage lowers the maximum.
			this.maxAP = this.maxAP + (int)(this.maxAP * ( cp_gameManager.cp_gameUiLayer.percentOfApBoost/100f));

		}

		if(cp_gameManager.cp_gameUiLayer.percentOfDefBoost != 0 )
		{
			this.maxDEF = this.maxDEF + (int)(this.maxDEF * ( cp_gameManager.cp_gameUiLayer.percentOfDefBoost/100f));

		}


		// 현재의 체력도 최고치와 같다 , 현재 방어력도 최고치와 같다.
		this.currentAP = this.maxAP;
		this.currentDEF = this.maxDEF;

		BBDebug.Log("적용전입니다 AP,DEF최종 변경후  AP:" + this.maxAP + " DEF :" + this.maxDEF);



	}




	public void AppearActivatedSoldierDrones()
	{
		// When the enemy's drone type is "WALL", no soldier appears at all.
		string droneType =  GlobalConfig.GetDroneType( cp_gameManager.cp_enymyCharacterManager.enymyDroneInfoSchema.kindOfDrone);
		if(droneType == "WALL")
		{
			return ;
		}


		// Each soldier appears only if tile layer index 1–5 reports power, checked on its own and
		// separately from the batched list.
		if(cp_gameManager.cp_myDroneTilesLayer.IsPowerOnDroneTile(1) == true ) 
		{
			BBDebug.Log("솔져드론을 나타나게한다 : " +  cp_soldierDrone1.kindOfDrone);
			cp_soldierDrone1.StartAppearingAndDirectRestMotion(true);
			
		}
		
		if(cp_gameManager.cp_myDroneTilesLayer.IsPowerOnDroneTile(2) == true ) 
		{
			BBDebug.Log("솔져드론을 나타나게한다 : " +  cp_soldierDrone2.kindOfDrone);
			cp_soldierDrone2.StartAppearingAndDirectRestMotion(true);
			
		}
		
		if(cp_gameManager.cp_myDroneTilesLayer.IsPowerOnDroneTile(3) == true ) 
		{
			BBDebug.Log("솔져드론을 나타나게한다 : " +  cp_soldierDrone3.kindOfDrone);
			cp_soldierDrone3.StartAppearingAndDirectRestMotion(true);
			
		}
		
		if(cp_gameManager.cp_myDroneTilesLayer.IsPowerOnDroneTile(4) == true ) 
		{
			BBDebug.Log("솔져드론을 나타나게한다 : " +  cp_soldierDrone4.kindOfDrone);
			cp_soldierDrone4.StartAppearingAndDirectRestMotion(true);
			
		}
		
		if(cp_gameManager.cp_myDroneTilesLayer.IsPowerOnDroneTile(5) == true ) 
		{
			BBDebug.Log("솔져드론을 나타나게한다 : " +  cp_soldierDrone5.kindOfDrone);
			cp_soldierDrone5.StartAppearingAndDirectRestMotion(true);
			
		}
		
		
	}

	/// <summary>
	/// All five soldiers get StartDisappear, whether or not they were batched or appeared.
	/// </summary>
	public void DisappearSoldierDrones()
	{
		
		cp_soldierDrone1.StartDisappear();
		cp_soldierDrone2.StartDisappear();
		cp_soldierDrone3.StartDisappear();	
		cp_soldierDrone4.StartDisappear();
		cp_soldierDrone5.StartDisappear();	
		
	}


	public void StartAttackMotionNormal()
	{
		// Runs as a coroutine, so any delays inside do not block the caller.
		StartCoroutine(_StartAttackMotionNormal());
	}
	
	/// <summary>
	/// The leader and all batched soldiers start attacking in the same frame; the final yield adds
	/// nothing after that.
	/// </summary>
	IEnumerator _StartAttackMotionNormal()
	{
		cp_myCharacterDrone.StartAttackMotion();


		foreach( CharacterDrone droneInList in arrayOfBatchedSoldierDrones)
		{
			droneInList.StartAttackMotion();
		}

		yield return true;
	}


	public void StartAttackMotionWithCriticalSteam()
	{
		StartCoroutine(_StartAttackMotionWithCriticalSteam());
	}

	/// <summary>
	/// The steam effect plays first, and the attacks start 0.3 seconds later.
	/// </summary>
	IEnumerator _StartAttackMotionWithCriticalSteam()
	{
		cp_myCharacterDrone.StartSteamEffect();
		yield return new WaitForSeconds(0.3f);
		cp_myCharacterDrone.StartAttackMotion();

		foreach( CharacterDrone droneInList in arrayOfBatchedSoldierDrones)
		{
			droneInList.StartAttackMotion();
		}
		
		yield return true;
	}

	public void StartAttackMotionWithAttackFail()
	{
		StartCoroutine(_StartAttackMotionWithAttackFail());
	}



	/// <summary>
	/// Same as the steam version, but with the fail effect and a 0.5 second delay.
	/// </summary>
	IEnumerator _StartAttackMotionWithAttackFail()
	{
		cp_myCharacterDrone.StartAttackFailEffect();
		yield return new WaitForSeconds(0.5f);
		cp_myCharacterDrone.StartAttackMotion();

		foreach( CharacterDrone droneInList in arrayOfBatchedSoldierDrones)
		{
			droneInList.StartAttackMotion();
		}
		
		yield return true;
	}



	
	public void StartDeathEffect()
	{
		cp_myCharacterDrone.StartDeathEffect();
	}

	public void StartHeallingApEffect()
	{
		cp_myCharacterDrone.StartHeallingAP_Effect();
	}

	public void StartHeallingDefEffect()
	{
		cp_myCharacterDrone.StartHeallingDEF_Effect();
	}
	
	public void StartReceiveAttackkingMotion()
	{
		cp_myCharacterDrone.StartReceiveAttackking();
	}


	/// <summary>
	/// Index 0 is the leader and also sets isNoMoveThisTurn; indices 1–5 are the soldiers. Any
	/// other value does nothing, and unassigned character fields are skipped by the null checks.
	/// </summary>
	public void StartNoMoveStartEffect(int _index_start0 )
	{
		if(_index_start0 == 0)
		{
			if(cp_myCharacterDrone != null)
			{
				cp_myCharacterDrone.StartNoMoveEffect();
				isNoMoveThisTurn = true;
			}			
		}
		else if(_index_start0 == 1)
		{
			if(cp_soldierDrone1 != null)
			{
				cp_soldierDrone1.StartNoMoveEffect();
			}			
		}
		else if(_index_start0 == 2)
		{
			if(cp_soldierDrone2 != null)
			{
				cp_soldierDrone2.StartNoMoveEffect();
			}
		
		}
		else if(_index_start0 == 3)
		{
			if(cp_soldierDrone3 != null)
			{
				cp_soldierDrone3.StartNoMoveEffect();
			}
		
		}
		else if(_index_start0 == 4)
		{
			if(cp_soldierDrone4 != null)
			{
				cp_soldierDrone4.StartNoMoveEffect();
			}
		}
		else if(_index_start0 == 5)
		{
			if(cp_soldierDrone5 != null)
			{
				cp_soldierDrone5.StartNoMoveEffect();
			}
		}
	}

	/// <summary>
	/// Mirrors StartNoMoveStartEffect, and only index 0 clears isNoMoveThisTurn.
	/// </summary>
	public void StartNoMoveClearEffect(int _index_start0  )
	{
		if(_index_start0 == 0)
		{
			if(cp_myCharacterDrone != null)
			{
				cp_myCharacterDrone.StartNoMoveClearEffect();
				isNoMoveThisTurn = false;
			}			
		}
		else if(_index_start0 == 1)
		{
			if(cp_soldierDrone1 != null)
			{
				cp_soldierDrone1.StartNoMoveClearEffect();
			}			
		}
		else if(_index_start0 == 2)
		{
			if(cp_soldierDrone2 != null)
			{
				cp_soldierDrone2.StartNoMoveClearEffect();
			}
			
		}

		else if(_index_start0 == 3)
		{
			if(cp_soldierDrone3 != null)
			{
				cp_soldierDrone3.StartNoMoveClearEffect();
			}
		}

		else if(_index_start0 == 4)
		{
			if(cp_soldierDrone4 != null)
			{
				cp_soldierDrone4.StartNoMoveClearEffect();
			}
		}
		else if(_index_start0 == 5)
		{
			if(cp_soldierDrone5 != null)
			{
				cp_soldierDrone5.StartNoMoveClearEffect();
			}
		}
	}

	/// <summary>
	/// Only the leader and the batched soldiers jump, so soldiers from empty tiles do not, unlike
	/// in DisappearSoldierDrones.
	/// </summary>
	public void StartJoyJumpingEffect(int _count)
	{

			cp_myCharacterDrone.StartJoyJumping(_count);
		foreach( CharacterDrone droneInList in arrayOfBatchedSoldierDrones)
		{
			droneInList.StartJoyJumping(_count);
		}

	}



}
