/*
 * Chooses an NGUI atlas and a sprite name for drone profile icons, battery icons and drone
 * full-body images, then writes both onto a UISprite the caller passes in. Each drone method first
 * finds the drone family by checking which inclusive DroneKindOf range the value falls in, testing
 * Photon, Boson, Graviton, Gluon and DarkSpace in that order, and picks an atlas from that family
 * and the grade. It then builds the sprite name by string concatenation from the family name, a
 * per-drone fragment or number, the grade and, for leaders, a skin number. The atlases are public
 * fields read directly, so each sprite name built here must exist in the atlas chosen with it. No
 * method returns a value or checks its inputs; a case that matches no branch leaves that part of
 * the name empty.
 */
using UnityEngine;

/// <summary>
/// Every atlas field is public and is assigned to sprites without a null check.
/// </summary>
public class AtlasBoxManager : MonoBehaviour 
{
	//Drone Profile
	public UIAtlas Photon_Profile_Drone;
	public UIAtlas Graviton_Profile_Drone;
	public UIAtlas Gluon_Profile_Drone;
	public UIAtlas Boson_Profile_Drone;
	public UIAtlas DarkSpace_Profile_Drone;

	//Photon Drone Fullshot
	public UIAtlas Photon_Fullshot_Drone1;
	public UIAtlas Photon_Fullshot_Drone2;
	/// <summary>
	/// Grade 3 atlas of an ordinary drone family; SetDroneFullshotImage also reads the third atlas
	/// of each family for grade 4, so every Drone3 field has to hold the grade 4 sprites as well.
	/// </summary>
	public UIAtlas Photon_Fullshot_Drone3;
	
	//Graviton Drone Fullshot
	public UIAtlas Graviton_Fullshot_Drone1;
	public UIAtlas Graviton_Fullshot_Drone2;
	public UIAtlas Graviton_Fullshot_Drone3;
	
	//Gluon Drone Fullshot
	public UIAtlas Gluon_Fullshot_Drone1;
	public UIAtlas Gluon_Fullshot_Drone2;
	public UIAtlas Gluon_Fullshot_Drone3;
	
	//Boson Drone Fullshot
	public UIAtlas Boson_Fullshot_Drone1;
	public UIAtlas Boson_Fullshot_Drone2;
	public UIAtlas Boson_Fullshot_Drone3;
	
	//Darkspace Drone Fullshot
	public UIAtlas Darkspace_Fullshot_Drone1;
	public UIAtlas Darkspace_Fullshot_Drone2;
	public UIAtlas Darkspace_Fullshot_Drone3;
	
	//Photon Drone Fullshot
	public UIAtlas Photon_Fullshot_LeaderDrone1;
	public UIAtlas Photon_Fullshot_LeaderDrone2;
	public UIAtlas Photon_Fullshot_LeaderDrone3;
	/// <summary>
	/// Leader families have a fourth atlas each, which SetLeaderDroneFullshotImage uses only for
	/// grade 4.
	/// </summary>
	public UIAtlas Photon_Fullshot_LeaderDrone4;
	
	//Graviton Drone Fullshot
	public UIAtlas Graviton_Fullshot_LeaderDrone1;
	public UIAtlas Graviton_Fullshot_LeaderDrone2;
	public UIAtlas Graviton_Fullshot_LeaderDrone3;
	public UIAtlas Graviton_Fullshot_LeaderDrone4;
	
	//Gluon Drone Fullshot
	public UIAtlas Gluon_Fullshot_LeaderDrone1;
	public UIAtlas Gluon_Fullshot_LeaderDrone2;
	public UIAtlas Gluon_Fullshot_LeaderDrone3;
	public UIAtlas Gluon_Fullshot_LeaderDrone4;
	
	//Boson Drone Fullshot
	public UIAtlas Boson_Fullshot_LeaderDrone1;
	public UIAtlas Boson_Fullshot_LeaderDrone2;
	public UIAtlas Boson_Fullshot_LeaderDrone3;
	public UIAtlas Boson_Fullshot_LeaderDrone4;
	
	//Darkspace Drone Fullshot
	public UIAtlas DarkSpace_Fullshot_LeaderDrone1;
	public UIAtlas DarkSpace_Fullshot_LeaderDrone2;
	public UIAtlas DarkSpace_Fullshot_LeaderDrone3;
	public UIAtlas DarkSpace_Fullshot_LeaderDrone4;
	
	//Battery Image
	public UIAtlas MapCommon;
	
	
	/// <summary>
	/// Sets a profile icon named icon_&lt;family&gt;_drone_&lt;number&gt;_&lt;grade&gt;. The first
	/// inclusive family range that contains the kind wins; if none does, the sprite keeps its
	/// current atlas and the name becomes icon__drone__&lt;grade&gt;. The grade is written as
	/// given, with no range check.
	/// </summary>
	public void SetDroneProfileImage( GlobalConfig.DroneKindOf _kindOfDrone, int _grade, UISprite _sprite )
	{
		string _index 		= string.Empty;
		string _droneName 	= string.Empty;
		string _droneNum 	= string.Empty;
		string _driveGrade 	= string.Empty;
		
		if ((int)_kindOfDrone>=(int)GlobalConfig.DroneKindOf.Photon1_Lumicact && 
			(int)_kindOfDrone<=(int)GlobalConfig.DroneKindOf.Photon11_Leader_Blackbun)
		{
			_sprite.atlas = Photon_Profile_Drone;
			_droneName = "photon";
			// Photon uses the enum's integer value itself as the number, with no offset, unlike
			// the other four families.
			_droneNum = ((int)_kindOfDrone).ToString();
		}
		else if ((int)_kindOfDrone>=(int)GlobalConfig.DroneKindOf.Boson1_RhinoCroach &&
			     (int)_kindOfDrone<=(int)GlobalConfig.DroneKindOf.Boson10_LightCroach)
		{
			_sprite.atlas = Boson_Profile_Drone;
			_droneName = "boson";
			// Number is enum value + 1 - 32, so a value of 32 gives 1 and 41 gives 10; the offsets
			// 12, 22 and 42 in the other branches work the same way for their families.
			_droneNum = ((int)_kindOfDrone+1-32).ToString();
		}
		else if ((int)_kindOfDrone>=(int)GlobalConfig.DroneKindOf.Graviton1_MaskedInmates &&
			     (int)_kindOfDrone<=(int)GlobalConfig.DroneKindOf.Graviton10_Leader_Basher)
		{
			_sprite.atlas 	= Graviton_Profile_Drone;
			_droneName 		= "graviton";
			_droneNum 		= ((int)_kindOfDrone+1-12).ToString();
		}
		else if ((int)_kindOfDrone >= (int)GlobalConfig.DroneKindOf.Gluon1_ToothPick &&
			     (int)_kindOfDrone <= (int)GlobalConfig.DroneKindOf.Gluon10_Leader_Blaster)
		{
			_sprite.atlas = Gluon_Profile_Drone;
			_droneName = "gluon";
			_droneNum = ((int)_kindOfDrone+1-22).ToString();
		}
		else if ((int)_kindOfDrone >= (int)GlobalConfig.DroneKindOf.DarkSpace1_Eego &&
				 (int)_kindOfDrone <= (int)GlobalConfig.DroneKindOf.DarkSpace10_Leader_Crux)
		{
			_sprite.atlas = DarkSpace_Profile_Drone;
			_droneName = "darkspace";
			_droneNum = ((int)_kindOfDrone+1-42).ToString();
		}
		
		_driveGrade = _grade.ToString();
		// For example, a Boson kind whose value is 35 at grade 2 gives 35 + 1 - 32 = 4 and the
		// name icon_boson_drone_4_2.
		_index = "icon_"+_droneName+"_drone_"+_droneNum+"_"+_driveGrade;
		
		_sprite.spriteName = _index;
		// Printed only in debug mode, through BBDebug.Log.
		BBDebug.Log("FULLNAME : "+_index);
	}


	/// <summary>
	/// Maps goldman, atkman and medicman to gold0001, atk0001 and medic0001 in MapCommon. The
	/// string match is exact and case-sensitive; any other value, null included, still sets the
	/// atlas to MapCommon but leaves the sprite name empty.
	/// </summary>
	public void SetBatterymanImage( string batteryType, UISprite _sprite )
	{
		string _index 		= string.Empty;

		if( batteryType == "goldman" )
			_index = "gold0001";
		else if( batteryType == "atkman" )
			_index = "atk0001";
		else if( batteryType == "medicman" )
			_index = "medic0001";

		_sprite.atlas = MapCommon;
		_sprite.spriteName = _index;
	}
	
	/// <summary>
	/// Sets an ordinary drone's full-body image named
	/// &lt;family&gt;_full_&lt;fragment&gt;&lt;grade&gt;; for example Photon2_Stingbin at grade 2
	/// gives photon_full_stingbin2 on Photon_Fullshot_Drone2. Grades 1 to 3 pick the matching atlas
	/// and grade 4 reuses the third one. Any other grade leaves the grade suffix empty and the
	/// atlas at its default.
	/// </summary>
	public void SetDroneFullshotImage( GlobalConfig.DroneKindOf _kindOfDrone, int _grade, UISprite _sprite )
	{
		// Default atlas that stays in place when no family or grade branch matches.
		UIAtlas _atlas 		= Photon_Fullshot_Drone1;
		string _index 		= string.Empty;
		string _droneName 	= string.Empty;
		string _driveGrade 	= string.Empty;
		string _startIndex	= string.Empty;
		
		//Photon
		if ((int)_kindOfDrone>=(int)GlobalConfig.DroneKindOf.Photon1_Lumicact && 
			(int)_kindOfDrone<=(int)GlobalConfig.DroneKindOf.Photon11_Leader_Blackbun)
		{
			_droneName = "photon";
			
			if (_grade == 1)
			{
				_driveGrade = "1";
				_atlas = Photon_Fullshot_Drone1;
			}
			else if (_grade == 2)
			{
				_driveGrade = "2";
				_atlas = Photon_Fullshot_Drone2;
			}
			else if (_grade == 3)
			{
				_driveGrade = "3";
				_atlas = Photon_Fullshot_Drone3;
			}
			else if (_grade == 4) // temp
			{
				_driveGrade = "4";
				// Grade 4 keeps its own suffix "4" in the name but reads from the grade 3 atlas.
				_atlas = Photon_Fullshot_Drone3;
			}
		}
		
		//Boson
		else if ((int)_kindOfDrone>=(int)GlobalConfig.DroneKindOf.Boson1_RhinoCroach &&
				 (int)_kindOfDrone<=(int)GlobalConfig.DroneKindOf.Boson10_LightCroach)
		{
			_droneName = "boson";
			
			if (_grade == 1)
			{
				_driveGrade = "1";
				_atlas = Boson_Fullshot_Drone1;
			}
			else if (_grade == 2)
			{
				_driveGrade = "2";
				_atlas = Boson_Fullshot_Drone2;
			}
			else if (_grade == 3)
			{
				_driveGrade = "3";
				_atlas = Boson_Fullshot_Drone3;
			}
			else if (_grade == 4) // temp
			{
				_driveGrade = "4";
				_atlas = Boson_Fullshot_Drone3;
			}
		}
		
		//Graviton
		else if ((int)_kindOfDrone>=(int)GlobalConfig.DroneKindOf.Graviton1_MaskedInmates &&
			     (int)_kindOfDrone<=(int)GlobalConfig.DroneKindOf.Graviton10_Leader_Basher)
		{
			_droneName = "graviton";
			
			if (_grade == 1)
			{
				_driveGrade = "1";
				_atlas = Graviton_Fullshot_Drone1;
			}
			else if (_grade == 2)
			{
				_driveGrade = "2";
				_atlas = Graviton_Fullshot_Drone2;
			}
			else if (_grade == 3)
			{
				_driveGrade = "3";
				_atlas = Graviton_Fullshot_Drone3;
			}
			else if (_grade == 4) // temp
			{
				_driveGrade = "4";
				_atlas = Graviton_Fullshot_Drone3;
			}
		}
		
		//Gluon
		else if ((int)_kindOfDrone >= (int)GlobalConfig.DroneKindOf.Gluon1_ToothPick &&
			     (int)_kindOfDrone <= (int)GlobalConfig.DroneKindOf.Gluon10_Leader_Blaster)
		{
			_droneName = "gluon";
			
			if (_grade == 1)
			{
				_driveGrade = "1";
				_atlas = Gluon_Fullshot_Drone1;
			}
			else if (_grade == 2)
			{
				_driveGrade = "2";
				_atlas = Gluon_Fullshot_Drone2;
			}
			else if (_grade == 3)
			{
				_driveGrade = "3";
				_atlas = Gluon_Fullshot_Drone3;
			}
			else if (_grade == 4) // temp
			{
				_driveGrade = "4";
				_atlas = Gluon_Fullshot_Drone3;
			}
		}
		
		//Darkspace
		else if ((int)_kindOfDrone >= (int)GlobalConfig.DroneKindOf.DarkSpace1_Eego &&
				 (int)_kindOfDrone <= (int)GlobalConfig.DroneKindOf.DarkSpace10_Leader_Crux)
		{
			_droneName = "darkspace";
			
			if (_grade == 1)
			{
				_driveGrade = "1";
				_atlas = Darkspace_Fullshot_Drone1;
			}
			else if (_grade == 2)
			{
				_driveGrade = "2";
				_atlas = Darkspace_Fullshot_Drone2;
			}
			else if (_grade == 3)
			{
				_driveGrade = "3";
				_atlas = Darkspace_Fullshot_Drone3;
			}
			else if (_grade == 4) // temp
			{
				_driveGrade = "4";
				_atlas = Darkspace_Fullshot_Drone3;
			}
		}
		
		//Convert FullName by DroneKindOf  
		if (_kindOfDrone == GlobalConfig.DroneKindOf.Photon1_Lumicact)
		{
			// Each fragment is copied into the sprite name verbatim, so its spelling must equal
			// the sprite name in the atlas, whatever the enum member is called.
			_startIndex = "lumicact";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Photon2_Stingbin)
		{
			_startIndex = "stingbin";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Photon3_Foxtail)
		{
			_startIndex = "foxtail";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Photon4_Phantom)
		{
			_startIndex = "phantom";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Photon5_Halfback)
		{
			_startIndex = "halfback";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Photon6_CCSpy)
		{
			_startIndex = "ccspy";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Photon7_Planafron)
		{
			_startIndex = "planafron";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Photon8_Starhead)
		{
			_startIndex = "starhead";
		}	
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Photon9_SubLeader_Triton)
		{
			// Only each family's sub-leader gets a subleader_ prefix here; the leader kinds get
			// their fragments in SetLeaderDroneFullshotImage instead.
			_startIndex = "subleader_triton";
		}
		
		// This chain and the ones after it are separate if statements rather than else-ifs; the
		// kinds are all distinct, so at most one chain matches. Any kind not listed, such as a
		// leader, leaves the fragment empty.
		if (_kindOfDrone == GlobalConfig.DroneKindOf.Boson1_RhinoCroach)
		{
			_startIndex = "rhinocroach";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Boson2_Fantom)
		{
			_startIndex = "fantom";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Boson3_PlasmaCroach)
		{
			_startIndex = "plasmaconch";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Boson4_TheHornet)
		{
			_startIndex = "thehornet";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Boson5_Sweeper)
		{
			_startIndex = "sweeper";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Boson6_QuickSilver)
		{
			_startIndex = "quicksilver";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Boson7_VenCroach)
		{
			_startIndex = "vencroach";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Boson8_Tank)
		{
			_startIndex = "tank";
		}	
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Boson9_SubLeader_MinoT)
		{
			_startIndex = "subleader_minot";
		}
		
		if (_kindOfDrone == GlobalConfig.DroneKindOf.Gluon1_ToothPick)
		{
			_startIndex = "toothpick";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Gluon2_Quickhurl)
		{
			_startIndex = "quickhurl";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Gluon3_RR)
		{
			_startIndex = "rr";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Gluon4_Stingray)
		{
			_startIndex = "stingray";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Gluon5_LandMine)
		{
			_startIndex = "landmine";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Gluon6_Trickster)
		{
			_startIndex = "trickster";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Gluon7_Chunky)
		{
			_startIndex = "chunky";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Gluon8_Panelket)
		{
			_startIndex = "panelket";
		}	
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Gluon9_SubLeader_Pared)
		{
			_startIndex = "subleader_pared";
		}
		
		if (_kindOfDrone == GlobalConfig.DroneKindOf.Graviton1_MaskedInmates)
		{
			_startIndex = "maskedinmaters";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Graviton2_TapTap)
		{
			_startIndex = "taptap";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Graviton3_Whomp)
		{
			_startIndex = "whomp";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Graviton4_Vosh)
		{
			_startIndex = "vosh";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Graviton5_DEighter)
		{
			_startIndex = "deighter";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Graviton6_Blash)
		{
			_startIndex = "blash";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Graviton7_CaulnetWarrior)
		{
			_startIndex = "caulnetwarrior";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Graviton8_SafeTubbie)
		{
			_startIndex = "safetubbie";
		}	
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Graviton9_SubLeader_BigButt)
		{
			_startIndex = "subleader_bigbutt";
		}
		
		if (_kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace1_Eego)
		{
			_startIndex = "eego";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace2_Blackpearl)
		{
			_startIndex = "blackpearl";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace3_Vulture)
		{
			_startIndex = "vulture";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace4_Siafu)
		{
			_startIndex = "siafu";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace5_Tyson)
		{
			_startIndex = "tyson";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace6_SilentDeath)
		{
			_startIndex = "silentdeath";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace7_Lynx)
		{
			_startIndex = "lynx";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace8_Flum)
		{
			_startIndex = "flum";
		}	
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace9_SubLeader_Vane)
		{
			_startIndex = "subleader_vane";
		}
		
		
		// A kind outside every family range leaves family, fragment and grade all empty, so the
		// name is just _full_ on the default Photon_Fullshot_Drone1 atlas.
		_index = _droneName+"_full_"+_startIndex+_driveGrade;
		
		_sprite.atlas = _atlas;
		_sprite.spriteName = _index;
		
	}	

	/// <summary>
	/// Sets a leader drone's full-body image named
	/// &lt;family&gt;_full_leader_&lt;fragment&gt;&lt;grade&gt;_&lt;skin&gt;. Unlike the ordinary
	/// version, each of grades 1 to 4 has its own atlas. Example: Gluon10_Leader_Blaster at grade 3
	/// with Skin2 gives gluon_full_leader_blaster3_2 on Gluon_Fullshot_LeaderDrone3.
	/// </summary>
	public void SetLeaderDroneFullshotImage( GlobalConfig.DroneKindOf _kindOfDrone, int _grade , GlobalConfig.SkinKindOf _skinKindOf,  UISprite _sprite )
	{
		UIAtlas _atlas 		= Photon_Fullshot_LeaderDrone1;
		string _index 		= string.Empty;
		string _droneName 	= string.Empty;
		string _driveGrade 	= string.Empty;
		string _startIndex	= string.Empty;
		string _skinnedName = string.Empty;
		
		// Skin1 to Skin3 become "1" to "3". The first test compares integer values and the others
		// compare enum values, which check the same underlying value. Any other skin leaves the
		// name ending in an underscore.
		if ((int)_skinKindOf==(int)GlobalConfig.SkinKindOf.Skin1)
			_skinnedName = "1";
		else if (_skinKindOf==GlobalConfig.SkinKindOf.Skin2)
			_skinnedName = "2";
		else if (_skinKindOf==GlobalConfig.SkinKindOf.Skin3)
			_skinnedName = "3";		

		//Photon
		if ((int)_kindOfDrone>=(int)GlobalConfig.DroneKindOf.Photon1_Lumicact && 
			(int)_kindOfDrone<=(int)GlobalConfig.DroneKindOf.Photon11_Leader_Blackbun)
		{
			_droneName = "photon";
			
			if (_grade == 1)
			{
				_driveGrade = "1";
				_atlas = Photon_Fullshot_LeaderDrone1;
			}
			else if (_grade == 2)
			{
				_driveGrade = "2";
				_atlas = Photon_Fullshot_LeaderDrone2;
			}
			else if (_grade == 3)
			{
				_driveGrade = "3";
				_atlas = Photon_Fullshot_LeaderDrone3;
			}
			else if (_grade == 4) // temp
			{
				_driveGrade = "4";
				_atlas = Photon_Fullshot_LeaderDrone4;
			}
		}
		//Boson
		else if ((int)_kindOfDrone>=(int)GlobalConfig.DroneKindOf.Boson1_RhinoCroach &&
				 (int)_kindOfDrone<=(int)GlobalConfig.DroneKindOf.Boson10_LightCroach)
		{
			_droneName = "boson";
			
			if (_grade == 1)
			{
				_driveGrade = "1";
				_atlas = Boson_Fullshot_LeaderDrone1;
			}
			else if (_grade == 2)
			{
				_driveGrade = "2";
				_atlas = Boson_Fullshot_LeaderDrone2;
			}
			else if (_grade == 3)
			{
				_driveGrade = "3";
				_atlas = Boson_Fullshot_LeaderDrone3;
			}
			else if (_grade == 4) // temp
			{
				_driveGrade = "4";
				_atlas = Boson_Fullshot_LeaderDrone4;
			}
		}
		
		//Graviton
		else if ((int)_kindOfDrone>=(int)GlobalConfig.DroneKindOf.Graviton1_MaskedInmates &&
		         (int)_kindOfDrone<=(int)GlobalConfig.DroneKindOf.Graviton10_Leader_Basher)
		{
			_droneName = "graviton";
			
			if (_grade == 1)
			{
				_driveGrade = "1";
				_atlas = Graviton_Fullshot_LeaderDrone1;
			}
			else if (_grade == 2)
			{
				_driveGrade = "2";
				_atlas = Graviton_Fullshot_LeaderDrone2;
			}
			else if (_grade == 3)
			{
				_driveGrade = "3";
				_atlas = Graviton_Fullshot_LeaderDrone3;
			}
			else if (_grade == 4) // temp
			{
				_driveGrade = "4";
				_atlas = Graviton_Fullshot_LeaderDrone4;
			}
		}
		
		
		//Gluon
		else if ((int)_kindOfDrone >= (int)GlobalConfig.DroneKindOf.Gluon1_ToothPick &&
		         (int)_kindOfDrone <= (int)GlobalConfig.DroneKindOf.Gluon10_Leader_Blaster)
		{
			_droneName = "gluon";
			
			if (_grade == 1)
			{
				_driveGrade = "1";
				_atlas = Gluon_Fullshot_LeaderDrone1;
			}
			else if (_grade == 2)
			{
				_driveGrade = "2";
				_atlas = Gluon_Fullshot_LeaderDrone2;
			}
			else if (_grade == 3)
			{
				_driveGrade = "3";
				_atlas = Gluon_Fullshot_LeaderDrone3;
			}
			else if (_grade == 4) // temp
			{
				_driveGrade = "4";
				_atlas = Gluon_Fullshot_LeaderDrone4;
			}
		}
		
		//Darkspace
		else if ((int)_kindOfDrone >= (int)GlobalConfig.DroneKindOf.DarkSpace1_Eego &&
				 (int)_kindOfDrone <= (int)GlobalConfig.DroneKindOf.DarkSpace10_Leader_Crux)
		{
			_droneName = "darkspace";
			
			if (_grade == 1)
			{
				_driveGrade = "1";
				_atlas = DarkSpace_Fullshot_LeaderDrone1;
			}
			else if (_grade == 2)
			{
				_driveGrade = "2";
				_atlas = DarkSpace_Fullshot_LeaderDrone2;
			}
			else if (_grade == 3)
			{
				_driveGrade = "3";
				_atlas = DarkSpace_Fullshot_LeaderDrone3;
			}
			else if (_grade == 4) // temp
			{
				_driveGrade = "4";
				_atlas = DarkSpace_Fullshot_LeaderDrone4;
			}
		}
		
		//Convert FullName by DroneKindOf  
		if (_kindOfDrone == GlobalConfig.DroneKindOf.Photon10_Leader_Magnone)
		{
			// Only the six leader kinds get a fragment. Any other kind inside a family range, such
			// as Photon9 at grade 1 with Skin1, produces photon_full_leader_1_1 with an empty
			// fragment.
			_startIndex = "magnone";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Photon11_Leader_Blackbun)
		{
			_startIndex = "blackbun";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Boson10_LightCroach)
		{
			_startIndex = "lightcroach";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Graviton10_Leader_Basher)
		{
			_startIndex = "basher";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.Gluon10_Leader_Blaster)
		{
			_startIndex = "blaster";
		}
		else if (_kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace10_Leader_Crux)
		{
			_startIndex = "crux";
		}
		
		_index = _droneName+"_full_leader_"+_startIndex+_driveGrade+"_"+_skinnedName;
		
		_sprite.atlas = _atlas;
		_sprite.spriteName = _index;
		
	}	
	
}
