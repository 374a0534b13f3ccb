/*
 * Serves game data tables (drone stats, mission lists and PvP weapon settings) that are stored as
 * JSON text in .dat files. The copy coroutine moves every table from the streaming assets folder
 * into the persistent data folder, and each getter reads only from that persistent folder, so the
 * copy needs to have finished before the first lookup. Each private *TextData helper loads one
 * file through ES2.Load<string> and keeps the raw text in a static field, so later calls reuse it.
 * The public getters deserialize that text with BBJson on every call and copy the fields into
 * typed result objects. GetMissionInfoData calls GetDroneInfoData for each stage to fill in its
 * enemy's stats.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SchemaFileManager:MonoBehaviour
{
	/// <summary>
	/// Load paths for the five drone race tables. Each one is the file name followed by query-style
	/// options, and the whole string is appended to the persistent data path and passed to ES2.Load
	/// as one path.
	/// </summary>
	private const string KEY_DRONEINFO_PHOTON = "droneinfo_photon.dat?encrypt=true&password=ENCRYPTION_PASSWORD";
	private const string KEY_DRONEINFO_GRAVITON = "droneinfo_graviton.dat?encrypt=true&password=ENCRYPTION_PASSWORD";
	private const string KEY_DRONEINFO_GLUON = "droneinfo_gluon.dat?encrypt=true&password=ENCRYPTION_PASSWORD";
	private const string KEY_DRONEINFO_BOSON = "droneinfo_boson.dat?encrypt=true&password=ENCRYPTION_PASSWORD";
	private const string KEY_DRONEINFO_DARKSPACE = "droneinfo_darkspace.dat?encrypt=true&password=ENCRYPTION_PASSWORD";
	
	/// <summary>
	/// Load paths for the five mission list files. Groups 1 to 5 are read for the Photon, Graviton,
	/// Gluon, Boson and DarkSpace mission zones, in that order.
	/// </summary>
	private const string KEY_MISSIONINFO_GROUP1 = "missionlist_group1.dat?encrypt=true&password=ENCRYPTION_PASSWORD";
	private const string KEY_MISSIONINFO_GROUP2 = "missionlist_group2.dat?encrypt=true&password=ENCRYPTION_PASSWORD";
	private const string KEY_MISSIONINFO_GROUP3 = "missionlist_group3.dat?encrypt=true&password=ENCRYPTION_PASSWORD";
	private const string KEY_MISSIONINFO_GROUP4 = "missionlist_group4.dat?encrypt=true&password=ENCRYPTION_PASSWORD";
	private const string KEY_MISSIONINFO_GROUP5 = "missionlist_group5.dat?encrypt=true&password=ENCRYPTION_PASSWORD";
	
	/// <summary>
	/// Load path for the single PvP table, which is keyed by drone kind.
	/// </summary>
	private const string KEY_PVP_DRONE_WEAPON_INFO = "pvp_drone_info.dat?encrypt=true&password=ENCRYPTION_PASSWORD";

	/// <summary>
	/// Every member of the class is static, so an instance holds no state and this constructor has
	/// nothing to set up.
	/// </summary>
	public SchemaFileManager()
	{
		
	}
	
	/// <summary>
	/// droneinfo_photon.dat.
	/// </summary>
	private static string __DATA_DRONEINFO_PHOTON = string.Empty;
	/// <summary>
	/// droneinfo_graviton.dat.
	/// </summary>
	private static string __DATA_DRONEINFO_GRAVITON = string.Empty;
	/// <summary>
	/// droneinfo_gluon.dat.
	/// </summary>
	private static string __DATA_DRONEINFO_GLUON = string.Empty;
	/// <summary>
	/// droneinfo_boson.dat.
	/// </summary>
	private static string __DATA_DRONEINFO_BOSON = string.Empty;
	/// <summary>
	/// droneinfo_darkspace.dat.
	/// </summary>
	private static string __DATA_DRONEINFO_DARKSPACE = string.Empty;
	
	/// <summary>
	/// Raw text caches for the mission groups. As with the drone caches, an empty string means "not
	/// loaded yet", so a file whose loaded text is empty is read again on every call.
	/// </summary>
	private static string __DATA_MISSIONINFO_GROUP1 = string.Empty;
	private static string __DATA_MISSIONINFO_GROUP2 = string.Empty;
	private static string __DATA_MISSIONINFO_GROUP3 = string.Empty;
	private static string __DATA_MISSIONINFO_GROUP4 = string.Empty;
	private static string __DATA_MISSIONINFO_GROUP5 = string.Empty;
	
	/// <summary>
	/// Raw text cache for the PvP table, kept under the same empty-means-unloaded rule.
	/// </summary>
	private static string __DATA_PVP_DRONE_WEAPONINFO = string.Empty;
	
	/// <summary>
	/// The files the copy coroutine moves, listed without the ES2 options. The order of entries
	/// does not matter, but a table missing from this list is never copied to the persistent folder
	/// that the getters read from.
	/// </summary>
	private static string[] datFilesName = new string[]
	{
		"droneinfo_photon.dat",
		"droneinfo_boson.dat",
		"droneinfo_darkspace.dat",
		"droneinfo_gluon.dat",
		"droneinfo_graviton.dat",
		"missionlist_group1.dat",
		"missionlist_group2.dat",
		"missionlist_group3.dat",
		"missionlist_group4.dat",
		"missionlist_group5.dat",
		"pvp_drone_info.dat"
	};

	
	/// <summary>
	/// Coroutine that copies each listed file one at a time, waiting for each read before writing
	/// it. A failed write only clears the success flag, so the remaining files are still copied,
	/// and the callback receives false if any write threw.
	/// </summary>
	public static IEnumerator CopyFileAsyncFromResourcepathToPersistent(Action<bool> _whenCopyFileFinish)
	{
		// Only the folder prefixes are built here; each file name is appended inside the loop.
		string fromPath = Application.streamingAssetsPath + "/";
		string toPath = Application.persistentDataPath + "/";
		bool isSuccess = true;
		
		// Each pass reads one file fully before writing it, so at most one WWW request is open at
		// a time.
		foreach(string fileName in datFilesName)
		{
			WWW www;
			if(Application.platform == RuntimePlatform.Android)
			{
				www = new WWW(fromPath + fileName);
			}
			else
			{
				www = new WWW("file://" + fromPath + fileName);
			}
			
			yield return www;
			
			// WriteAllBytes replaces any existing file of the same name, so running the copy again
			// restores the shipped tables over the copies in the persistent folder.
			try { System.IO.File.WriteAllBytes(toPath + fileName, www.bytes); }
			catch (Exception) { isSuccess = false; }
			www.Dispose();
		}
		
		// With a null callback the copy still runs, but neither the log line nor any report of
		// success is produced.
		if(_whenCopyFileFinish != null)
		{
			Debug.Log("file copy done");
			_whenCopyFileFinish(isSuccess);
		}
	}
	
	/// <summary>
	/// Returns the cached JSON text for one drone race, loading and caching it on first use. A race
	/// with no matching branch gets an empty string back.
	/// </summary>
	private static string GetDroneInfoTextData(GlobalConfig.DroneRaceKindOf _raceKindOf)
	{
		string returnData = string.Empty;
		
		if(_raceKindOf == GlobalConfig.DroneRaceKindOf.Photon)
		{
			// The same pattern repeats for each race: an empty cache triggers a load from the
			// persistent folder, and the result is stored so later calls skip the file read.
			if(__DATA_DRONEINFO_PHOTON == string.Empty)
			{
				returnData = ES2.Load<string>(Application.persistentDataPath + "/" + KEY_DRONEINFO_PHOTON);
				__DATA_DRONEINFO_PHOTON = returnData;
			}
			else
			{
				returnData = __DATA_DRONEINFO_PHOTON;
			}
		}
		else if(_raceKindOf == GlobalConfig.DroneRaceKindOf.Graviton)
		{
			if(__DATA_DRONEINFO_GRAVITON == string.Empty)
			{
				returnData = ES2.Load<string>(Application.persistentDataPath + "/" + KEY_DRONEINFO_GRAVITON);
				__DATA_DRONEINFO_GRAVITON = returnData;
			}
			else
			{
				returnData = __DATA_DRONEINFO_GRAVITON;
			}
		}
		else if(_raceKindOf == GlobalConfig.DroneRaceKindOf.Gluon)
		{
			if(__DATA_DRONEINFO_GLUON == string.Empty)
			{
				returnData = ES2.Load<string>(Application.persistentDataPath + "/" + KEY_DRONEINFO_GLUON);
				__DATA_DRONEINFO_GLUON = returnData;
			}
			else
			{
				returnData = __DATA_DRONEINFO_GLUON;
			}
		}
		else if(_raceKindOf == GlobalConfig.DroneRaceKindOf.Boson)
		{
			if(__DATA_DRONEINFO_BOSON == string.Empty)
			{
				returnData = ES2.Load<string>(Application.persistentDataPath + "/" + KEY_DRONEINFO_BOSON);
				__DATA_DRONEINFO_BOSON = returnData;
			}
			else
			{
				returnData = __DATA_DRONEINFO_BOSON;
			}
		}
		// DarkSpace.
		else if(_raceKindOf == GlobalConfig.DroneRaceKindOf.DarkSpace)
		{
			if(__DATA_DRONEINFO_DARKSPACE == string.Empty)
			{
				returnData = ES2.Load<string>(Application.persistentDataPath + "/" + KEY_DRONEINFO_DARKSPACE);
				__DATA_DRONEINFO_DARKSPACE = returnData;
			}
			else
			{
				returnData = __DATA_DRONEINFO_DARKSPACE;
			}
		}

		// For a race value outside the five handled ones, returnData is still string.Empty here.
		return returnData;
	}
	
	/// <summary>
	/// Builds a DroneInfoData for one drone kind at the given grade. The method finds the race
	/// table from ranges of enum values, looks up the drone's entry by its numeric enum value, and
	/// fills either per-zone tower values or per-level stats. It returns null when the race table
	/// has no entry for the kind.
	/// </summary>
	public static DroneInfoData GetDroneInfoData(GlobalConfig.DroneKindOf _kindOfDrone, int _grade, int exp)
	{
		DroneInfoData returnData = null;
		
		string droneInfoText = string.Empty;
		// This default stands when the kind matches none of the ranges below, so such a kind is
		// looked up in the Photon table.
		GlobalConfig.DroneRaceKindOf raceKindOf = GlobalConfig.DroneRaceKindOf.Photon;
		
		// These range checks rely on each race's drone kinds being declared next to each other in
		// the enum, from the first named member to the last. Adding a kind outside those bounds
		// changes which table it is looked up in.
		if((int)_kindOfDrone >= (int)GlobalConfig.DroneKindOf.Photon1_Lumicact &&
		   (int)_kindOfDrone <= (int)GlobalConfig.DroneKindOf.Photon11_Leader_Blackbun)
		{
			raceKindOf = GlobalConfig.DroneRaceKindOf.Photon;
		}
		else if((int)_kindOfDrone >= (int)GlobalConfig.DroneKindOf.Graviton1_MaskedInmates &&
				(int)_kindOfDrone <= (int)GlobalConfig.DroneKindOf.Graviton10_Leader_Basher)
		{
			raceKindOf = GlobalConfig.DroneRaceKindOf.Graviton;
		}
		else if((int)_kindOfDrone >= (int)GlobalConfig.DroneKindOf.Gluon1_ToothPick &&
				(int)_kindOfDrone <= (int)GlobalConfig.DroneKindOf.Gluon10_Leader_Blaster)
		{
			raceKindOf = GlobalConfig.DroneRaceKindOf.Gluon;
		}
		else if((int)_kindOfDrone >= (int)GlobalConfig.DroneKindOf.Boson1_RhinoCroach &&
				(int)_kindOfDrone <= (int)GlobalConfig.DroneKindOf.Boson10_LightCroach)
		{
			raceKindOf = GlobalConfig.DroneRaceKindOf.Boson;
		}
		else if((int)_kindOfDrone >= (int)GlobalConfig.DroneKindOf.DarkSpace1_Eego &&
				(int)_kindOfDrone <= (int)GlobalConfig.DroneKindOf.DarkSpace10_Leader_Crux)
		{
			raceKindOf = GlobalConfig.DroneRaceKindOf.DarkSpace;
		}
		else if(_kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace11_Small_Tower ||
				_kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace12_Middle_Tower ||
				_kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace13_High_Tower)
		{
			raceKindOf = GlobalConfig.DroneRaceKindOf.DarkSpace;
		}
		
		// The raw text comes from the cache, but it is deserialized again on every call, so the
		// returned dictionaries are new each time.
		droneInfoText = GetDroneInfoTextData(raceKindOf);
		Dictionary<string, object> droneInfoArray = (Dictionary<string, object>)BBJson.Deserialize(droneInfoText);
		// Table entries are keyed by the enum's integer value as text; for example, a kind whose
		// value is 23 is looked up under the key "23".
		string strKey = ((int)_kindOfDrone).ToString();
		
		if(droneInfoArray.ContainsKey(strKey) == true)
		{
			returnData = new DroneInfoData();
			Dictionary<string, object> data = droneInfoArray[strKey] as Dictionary<string, object>;
			returnData.kindOfDrone = _kindOfDrone;
			returnData.kindOfRace = raceKindOf;
			
			// Tower entries have no level data. Each tower kind fills a different set of numbered
			// life/time slots, which GetMissionInfoData later picks from by zone and mission
			// number.
			if(_kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace11_Small_Tower ||
			   _kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace12_Middle_Tower ||
			   _kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace13_High_Tower)
			{
				returnData.displayName = data["displayname"] as string;
				
				if(_kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace11_Small_Tower)
				{
					// The small tower fills slots 1 to 6 for each of the Photon, Graviton, Gluon
					// and Boson zones. Every slot's life and time are read from strings inside its
					// own sub-object.
					Dictionary<string, object> photon_1 = data["photon_1"] as Dictionary<string, object>;
					returnData.photon_1_life = Convert.ToInt32(photon_1["life"] as string);
					returnData.photon_1_time = Convert.ToInt32(photon_1["time"] as string);
					
					Dictionary<string, object> photon_2 = data["photon_2"] as Dictionary<string, object>;
					returnData.photon_2_life = Convert.ToInt32(photon_2["life"] as string);
					returnData.photon_2_time = Convert.ToInt32(photon_2["time"] as string);
					
					Dictionary<string, object> photon_3 = data["photon_3"] as Dictionary<string, object>;
					returnData.photon_3_life = Convert.ToInt32(photon_3["life"] as string);
					returnData.photon_3_time = Convert.ToInt32(photon_3["time"] as string);
					
					Dictionary<string, object> photon_4 = data["photon_4"] as Dictionary<string, object>;
					returnData.photon_4_life = Convert.ToInt32(photon_4["life"] as string);
					returnData.photon_4_time = Convert.ToInt32(photon_4["time"] as string);
					
					Dictionary<string, object> photon_5 = data["photon_5"] as Dictionary<string, object>;
					returnData.photon_5_life = Convert.ToInt32(photon_5["life"] as string);
					returnData.photon_5_time = Convert.ToInt32(photon_5["time"] as string);
					
					Dictionary<string, object> photon_6 = data["photon_6"] as Dictionary<string, object>;
					returnData.photon_6_life = Convert.ToInt32(photon_6["life"] as string);
					returnData.photon_6_time = Convert.ToInt32(photon_6["time"] as string);
					
					Dictionary<string, object> graviton_1 = data["graviton_1"] as Dictionary<string, object>;
					returnData.graviton_1_life = Convert.ToInt32(graviton_1["life"] as string);
					returnData.graviton_1_time = Convert.ToInt32(graviton_1["time"] as string);
					
					Dictionary<string, object> graviton_2 = data["graviton_2"] as Dictionary<string, object>;
					returnData.graviton_2_life = Convert.ToInt32(graviton_2["life"] as string);
					returnData.graviton_2_time = Convert.ToInt32(graviton_2["time"] as string);
					
					Dictionary<string, object> graviton_3 = data["graviton_3"] as Dictionary<string, object>;
					returnData.graviton_3_life = Convert.ToInt32(graviton_3["life"] as string);
					returnData.graviton_3_time = Convert.ToInt32(graviton_3["time"] as string);
					
					Dictionary<string, object> graviton_4 = data["graviton_4"] as Dictionary<string, object>;
					returnData.graviton_4_life = Convert.ToInt32(graviton_4["life"] as string);
					returnData.graviton_4_time = Convert.ToInt32(graviton_4["time"] as string);
					
					Dictionary<string, object> graviton_5 = data["graviton_5"] as Dictionary<string, object>;
					returnData.graviton_5_life = Convert.ToInt32(graviton_5["life"] as string);
					returnData.graviton_5_time = Convert.ToInt32(graviton_5["time"] as string);
					
					Dictionary<string, object> graviton_6 = data["graviton_6"] as Dictionary<string, object>;
					returnData.graviton_6_life = Convert.ToInt32(graviton_6["life"] as string);
					returnData.graviton_6_time = Convert.ToInt32(graviton_6["time"] as string);
					
					Dictionary<string, object> gluon_1 = data["gluon_1"] as Dictionary<string, object>;
					returnData.gluon_1_life = Convert.ToInt32(gluon_1["life"] as string);
					returnData.gluon_1_time = Convert.ToInt32(gluon_1["time"] as string);
					
					Dictionary<string, object> gluon_2 = data["gluon_2"] as Dictionary<string, object>;
					returnData.gluon_2_life = Convert.ToInt32(gluon_2["life"] as string);
					returnData.gluon_2_time = Convert.ToInt32(gluon_2["time"] as string);
					
					Dictionary<string, object> gluon_3 = data["gluon_3"] as Dictionary<string, object>;
					returnData.gluon_3_life = Convert.ToInt32(gluon_3["life"] as string);
					returnData.gluon_3_time = Convert.ToInt32(gluon_3["time"] as string);
					
					Dictionary<string, object> gluon_4 = data["gluon_4"] as Dictionary<string, object>;
					returnData.gluon_4_life = Convert.ToInt32(gluon_4["life"] as string);
					returnData.gluon_4_time = Convert.ToInt32(gluon_4["time"] as string);
					
					Dictionary<string, object> gluon_5 = data["gluon_5"] as Dictionary<string, object>;
					returnData.gluon_5_life = Convert.ToInt32(gluon_5["life"] as string);
					returnData.gluon_5_time = Convert.ToInt32(gluon_5["time"] as string);
					
					Dictionary<string, object> gluon_6 = data["gluon_6"] as Dictionary<string, object>;
					returnData.gluon_6_life = Convert.ToInt32(gluon_6["life"] as string);
					returnData.gluon_6_time = Convert.ToInt32(gluon_6["time"] as string);
					
					Dictionary<string, object> boson_1 = data["boson_1"] as Dictionary<string, object>;
					returnData.boson_1_life = Convert.ToInt32(boson_1["life"] as string);
					returnData.boson_1_time = Convert.ToInt32(boson_1["time"] as string);
					
					Dictionary<string, object> boson_2 = data["boson_2"] as Dictionary<string, object>;
					returnData.boson_2_life = Convert.ToInt32(boson_2["life"] as string);
					returnData.boson_2_time = Convert.ToInt32(boson_2["time"] as string);
					
					Dictionary<string, object> boson_3 = data["boson_3"] as Dictionary<string, object>;
					returnData.boson_3_life = Convert.ToInt32(boson_3["life"] as string);
					returnData.boson_3_time = Convert.ToInt32(boson_3["time"] as string);
					
					Dictionary<string, object> boson_4 = data["boson_4"] as Dictionary<string, object>;
					returnData.boson_4_life = Convert.ToInt32(boson_4["life"] as string);
					returnData.boson_4_time = Convert.ToInt32(boson_4["time"] as string);
					
					Dictionary<string, object> boson_5 = data["boson_5"] as Dictionary<string, object>;
					returnData.boson_5_life = Convert.ToInt32(boson_5["life"] as string);
					returnData.boson_5_time = Convert.ToInt32(boson_5["time"] as string);
					
					Dictionary<string, object> boson_6 = data["boson_6"] as Dictionary<string, object>;
					returnData.boson_6_life = Convert.ToInt32(boson_6["life"] as string);
					returnData.boson_6_time = Convert.ToInt32(boson_6["time"] as string);
				}
				else if(_kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace12_Middle_Tower)
				{
					// The middle tower fills only slots 7 and 8 for each of the four zones.
					Dictionary<string, object> photon_7 = data["photon_7"] as Dictionary<string, object>;
					returnData.photon_7_life = Convert.ToInt32(photon_7["life"] as string);
					returnData.photon_7_time = Convert.ToInt32(photon_7["time"] as string);
					
					Dictionary<string, object> photon_8 = data["photon_8"] as Dictionary<string, object>;
					returnData.photon_8_life = Convert.ToInt32(photon_8["life"] as string);
					returnData.photon_8_time = Convert.ToInt32(photon_8["time"] as string);
					
					Dictionary<string, object> graviton_7 = data["graviton_7"] as Dictionary<string, object>;
					returnData.graviton_7_life = Convert.ToInt32(graviton_7["life"] as string);
					returnData.graviton_7_time = Convert.ToInt32(graviton_7["time"] as string);
					
					Dictionary<string, object> graviton_8 = data["graviton_8"] as Dictionary<string, object>;
					returnData.graviton_8_life = Convert.ToInt32(graviton_8["life"] as string);
					returnData.graviton_8_time = Convert.ToInt32(graviton_8["time"] as string);
					
					Dictionary<string, object> gluon_7 = data["gluon_7"] as Dictionary<string, object>;
					returnData.gluon_7_life = Convert.ToInt32(gluon_7["life"] as string);
					returnData.gluon_7_time = Convert.ToInt32(gluon_7["time"] as string);
					
					Dictionary<string, object> gluon_8 = data["gluon_8"] as Dictionary<string, object>;
					returnData.gluon_8_life = Convert.ToInt32(gluon_8["life"] as string);
					returnData.gluon_8_time = Convert.ToInt32(gluon_8["time"] as string);
					
					Dictionary<string, object> boson_7 = data["boson_7"] as Dictionary<string, object>;
					returnData.boson_7_life = Convert.ToInt32(boson_7["life"] as string);
					returnData.boson_7_time = Convert.ToInt32(boson_7["time"] as string);
					
					Dictionary<string, object> boson_8 = data["boson_8"] as Dictionary<string, object>;
					returnData.boson_8_life = Convert.ToInt32(boson_8["life"] as string);
					returnData.boson_8_time = Convert.ToInt32(boson_8["time"] as string);
				}
				else if(_kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace13_High_Tower)
				{
					// The high tower fills only slot 9 for each of the four zones.
					Dictionary<string, object> photon_9 = data["photon_9"] as Dictionary<string, object>;
					returnData.photon_9_life = Convert.ToInt32(photon_9["life"] as string);
					returnData.photon_9_time = Convert.ToInt32(photon_9["time"] as string);
					
					Dictionary<string, object> graviton_9 = data["graviton_9"] as Dictionary<string, object>;
					returnData.graviton_9_life = Convert.ToInt32(graviton_9["life"] as string);
					returnData.graviton_9_time = Convert.ToInt32(graviton_9["time"] as string);
					
					Dictionary<string, object> gluon_9 = data["gluon_9"] as Dictionary<string, object>;
					returnData.gluon_9_life = Convert.ToInt32(gluon_9["life"] as string);
					returnData.gluon_9_time = Convert.ToInt32(gluon_9["time"] as string);
					
					Dictionary<string, object> boson_9 = data["boson_9"] as Dictionary<string, object>;
					returnData.boson_9_life = Convert.ToInt32(boson_9["life"] as string);
					returnData.boson_9_time = Convert.ToInt32(boson_9["time"] as string);
				}
			}
			else
			{
				// Convert.ToInt32 is given the object itself, without an as-string cast, so a
				// number or a numeric string in the JSON both convert here.
				returnData.wp_id = (GlobalConfig.WeaponKindOf)Convert.ToInt32(data["wp_id"]);
				returnData.rank = (GlobalConfig.DroneRankKindOf)Convert.ToInt32(data["rank"]);
				returnData.displayName = data["displayname"] as string;
				
				returnData.droneLevel = _grade;
				// The level sub-object is found by appending the grade to "lv". For example, grade
				// 3 reads data["lv3"], so the grade must match a level that exists in the entry.
				Dictionary<string, object> returnDatalv = data["lv" + _grade] as Dictionary<string, object>;
				returnData.lvup_exp = Convert.ToInt32(returnDatalv["lvup_exp"] as string);
				
				// Guarded because Convert.ToInt32 throws a FormatException on an empty string.
				// When the field is empty, lvup_gold keeps whatever value DroneInfoData starts
				// with.
				string lvup_gold = returnDatalv["lvup_gold"] as string;
				if(lvup_gold != string.Empty)
				{
					returnData.lvup_gold = Convert.ToInt32(returnDatalv["lvup_gold"] as string);
				}
				
				// nvl turns a null or empty field into "0", so missing optional values become 0
				// and do not throw during conversion.
				returnData.sell_price = Convert.ToInt32(nvl(returnDatalv["sell_price"] as string, "0"));
				returnData.life = Convert.ToInt32(returnDatalv["life"] as string);
				returnData.dmg = Convert.ToInt32(returnDatalv["dmg"] as string);
				returnData.def = Convert.ToInt32(returnDatalv["def"] as string);
				returnData.exp_now = exp;
				// The damage type text is mapped to an enum by exact name. The "0" that nvl
				// substitutes matches no name, so an empty field gives SpecialWeaponType.None.
				returnData.dmg_type = SpecialWeaponValue(nvl(returnDatalv["dmg_type"] as string, "0"));
				returnData.dmg_turn = Convert.ToInt32(nvl(returnDatalv["dmg_turn"] as string,"0"));
				returnData.dmg_value = Convert.ToInt32(nvl(returnDatalv["dmg_value"] as string,"0"));
				// Only regular DarkSpace drones read the "cool" field, so drones of other races
				// keep the default time.
				if((int)_kindOfDrone >= (int)GlobalConfig.DroneKindOf.DarkSpace1_Eego &&
						(int)_kindOfDrone <= (int)GlobalConfig.DroneKindOf.DarkSpace10_Leader_Crux)
				{
					returnData.time = Convert.ToInt32(returnDatalv["cool"]);	
				}
			}			
		}
		else
		{
			// The log message names the missing kind, and null is returned; callers that use the
			// result without checking will fail on it.
			BBDebug.Log("딕셔너리에 해당종류의 드론정보가없음:" + _kindOfDrone);
		}
		
		return returnData;
	}	
	
	// return optional string.
	static string nvl(string value, string rep)
	{
		// Returns rep when value is null or empty, and otherwise returns value unchanged.
		if(string.IsNullOrEmpty(value) == true)
		{
			return rep;
		}
		return value;
	}
	
	/// <summary>
	/// Maps a special weapon code from the tables to its enum member. The comparison is exact and
	/// case-sensitive, so "RCV2" matches RCV2 and not RCV, and "rcv" matches nothing.
	/// </summary>
	public static GlobalConfig.SpecialWeaponType SpecialWeaponValue(string weaponName)
	{
		if(weaponName == "TIMEUP")
		{
			return GlobalConfig.SpecialWeaponType.TIMEUP;
		}
		
		if(weaponName == "RCV")
		{
			return GlobalConfig.SpecialWeaponType.RCV;
		}
		
		if(weaponName == "RCV2")
		{
			return GlobalConfig.SpecialWeaponType.RCV2;
		}
		
		if(weaponName == "ADDDMG")
		{
			return GlobalConfig.SpecialWeaponType.ADDDMG;
		}
		
		if(weaponName == "GLDUP")
		{
			return GlobalConfig.SpecialWeaponType.GLDUP;
		}
		
		if(weaponName == "ENMDEFDN")
		{
			return GlobalConfig.SpecialWeaponType.ENMDEFDN;
		}
		
		if(weaponName == "ENMATKDN")
		{
			return GlobalConfig.SpecialWeaponType.ENMATKDN;
		}
		
		if(weaponName == "ENMATKDN2")
		{
			return GlobalConfig.SpecialWeaponType.ENMATKDN2;
		}
		
		if(weaponName == "ENMDEFZERO")
		{
			return GlobalConfig.SpecialWeaponType.ENMDEFZERO;
		}
		
		if(weaponName == "AVD")
		{
			return GlobalConfig.SpecialWeaponType.AVD;
		}
		
		if(weaponName == "SPLTRNUP")
		{
			return GlobalConfig.SpecialWeaponType.SPLTRNUP;
		}
		
		if(weaponName == "BONK")
		{
			return GlobalConfig.SpecialWeaponType.BONK;
		}
		
		if(weaponName == "SPLDMGDN")
		{
			return GlobalConfig.SpecialWeaponType.SPLDMGDN;
		}
		
		if(weaponName == "ATKUP")
		{
			return GlobalConfig.SpecialWeaponType.ATKUP;
		}
		
		if(weaponName == "DEFUP")
		{
			return GlobalConfig.SpecialWeaponType.DEFUP;
		}		
		
		if(weaponName == "ACHO")
		{
			return GlobalConfig.SpecialWeaponType.ACHO;
		}		
		
		if(weaponName == "NEEDL")
		{
			return GlobalConfig.SpecialWeaponType.NEEDL;
		}
		
		if(weaponName == "ATOM")
		{
			return GlobalConfig.SpecialWeaponType.ATOM;
		}
		
		if(weaponName == "NOCTL")
		{
			return GlobalConfig.SpecialWeaponType.NOCTL;
		}

		// Any text that matches none of the codes above, including null and "0", falls through to
		// None.
		return GlobalConfig.SpecialWeaponType.None;
	}
	
	/// <summary>
	/// Returns the cached JSON text of the mission list for one zone, loading it on first use with
	/// the same caching rule as the drone tables. An unhandled zone gives an empty string.
	/// </summary>
	private static string GetMissionInfoTextData(GlobalConfig.MissionZoneKindOf _kindOfMissionZone)
	{
		string returnData = string.Empty;
		
		if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon)
		{
			if(__DATA_MISSIONINFO_GROUP1 == string.Empty)
			{
				returnData = ES2.Load<string>(Application.persistentDataPath + "/" + KEY_MISSIONINFO_GROUP1);
				__DATA_MISSIONINFO_GROUP1 = returnData;
			}
			else
			{
				returnData = __DATA_MISSIONINFO_GROUP1;
			}
		}
		else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton)
		{
			if(__DATA_MISSIONINFO_GROUP2 == string.Empty)
			{
				returnData = ES2.Load<string>(Application.persistentDataPath + "/" + KEY_MISSIONINFO_GROUP2);
				__DATA_MISSIONINFO_GROUP2 = returnData;
			}
			else
			{
				returnData = __DATA_MISSIONINFO_GROUP2;
			}			
		}
		else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Gluon)
		{
			if(__DATA_MISSIONINFO_GROUP3 == string.Empty)
			{
				returnData = ES2.Load<string>(Application.persistentDataPath + "/" + KEY_MISSIONINFO_GROUP3);
				__DATA_MISSIONINFO_GROUP3 = returnData;
			}
			else
			{
				returnData = __DATA_MISSIONINFO_GROUP3;
			}
		}		
		else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Boson)
		{
			if(__DATA_MISSIONINFO_GROUP4 == string.Empty)
			{
				returnData = ES2.Load<string>(Application.persistentDataPath + "/" + KEY_MISSIONINFO_GROUP4);
				__DATA_MISSIONINFO_GROUP4 = returnData;
			}
			else
			{
				returnData = __DATA_MISSIONINFO_GROUP4;
			}			
		}		
		else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.DarkSpace)
		{
			if(__DATA_MISSIONINFO_GROUP5 == string.Empty)
			{
				returnData = ES2.Load<string>(Application.persistentDataPath + "/" + KEY_MISSIONINFO_GROUP5);
				__DATA_MISSIONINFO_GROUP5 = returnData;
			}
			else
			{
				returnData = __DATA_MISSIONINFO_GROUP5;
			}			
		}		
		
		return returnData;
	}
	
	/// <summary>
	/// Finds one mission in a zone's list and builds its stage-by-stage enemy data. The result is
	/// null when no entry has both a matching group and a matching mission number.
	/// </summary>
	public static SchemaMissionInfoData GetMissionInfoData(GlobalConfig.MissionZoneKindOf _kindOfMissionZone , int _missionNumber)
	{
		SchemaMissionInfoData returnData = null;
		
		string missionInfoText = GetMissionInfoTextData(_kindOfMissionZone);
		// A mission file deserializes to a JSON array, unlike the drone tables, which deserialize
		// to objects keyed by drone kind.
		List<object> missionInfoArray = (List<object>)BBJson.Deserialize(missionInfoText);
		
		// The foreach casts every array element to a dictionary, so each element of the list must
		// be a JSON object.
		foreach(Dictionary<string, object> obj in missionInfoArray)
		{
			// Group and mission are stored as strings and converted here. The group value is cast
			// straight to the zone enum, so its number must match the enum's integer values.
			GlobalConfig.MissionZoneKindOf currentCheckMissionZone = (GlobalConfig.MissionZoneKindOf)Convert.ToInt32(obj["group"] as string);
			int currentCheckMissionNumber = Convert.ToInt32(obj["mission"] as string);

			// The group is checked as well as the mission number, so an entry from another group
			// that sits in this zone's file is skipped.
			if(currentCheckMissionNumber == _missionNumber && currentCheckMissionZone == _kindOfMissionZone)
			{
				returnData = new SchemaMissionInfoData();
				
				returnData.kindOfMissionZone = currentCheckMissionZone;
				returnData.missionNumber = currentCheckMissionNumber;
				
				// countOfStageThisMission equals the number of stage objects, and one enemy record
				// is appended per stage in file order.
				List<object> stage_info_array = (List<object>)obj["stage_info"];
				returnData.countOfStageThisMission = stage_info_array.Count;
				
				for(int i=0 ; i<stage_info_array.Count ; i++)
				{
					Dictionary<string, object> stage = stage_info_array[i] as Dictionary<string, object>;
					
					EnymyDroneInfo enymyDroneInfo = new EnymyDroneInfo();
					// Stage fields are converted from objects, so these values may be numbers or
					// numeric strings in the JSON.
					enymyDroneInfo.stageNumber = Convert.ToInt32(stage["stage"]);
					enymyDroneInfo.kindOfDrone = (GlobalConfig.DroneKindOf)Convert.ToInt32(stage["char_id"]);
					enymyDroneInfo.kindOfRace = (GlobalConfig.DroneRaceKindOf)Convert.ToInt32(stage["maker"]);
					enymyDroneInfo.rwd_exp = Convert.ToInt32(stage["rwd_exp"]);
					enymyDroneInfo.rwd_gold = Convert.ToInt32(stage["rwd_gold"]);
					enymyDroneInfo.char_level = Convert.ToInt32(stage["char_level"]);

					// The stage's char_level is passed as the grade, so the drone table must hold
					// a matching "lv" entry for regular drones; exp is 0 because enemies carry no
					// experience.
					DroneInfoData droneInfo = GetDroneInfoData(enymyDroneInfo.kindOfDrone, enymyDroneInfo.char_level, 0);
					
					// For towers, life and time come from the slot chosen by this mission's zone
					// and number, and not from level stats.
					if(enymyDroneInfo.kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace11_Small_Tower ||
					   enymyDroneInfo.kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace12_Middle_Tower ||
					   enymyDroneInfo.kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace13_High_Tower)
					{
						// The slot number equals the mission number, except that missions 0 and 1
						// both use slot 1. For example, a Gluon mission 8 uses gluon_8_life and
						// gluon_8_time. A number outside 0 to 9, or a DarkSpace zone, leaves the
						// tower's life and time unset.
						if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Photon)
						{
							switch(_missionNumber)
							{
							case 0:
							case 1:
								enymyDroneInfo.life = droneInfo.photon_1_life;
								enymyDroneInfo.time = droneInfo.photon_1_time;
								break;
							case 2:
								enymyDroneInfo.life = droneInfo.photon_2_life;
								enymyDroneInfo.time = droneInfo.photon_2_time;
								break;
							case 3:
								enymyDroneInfo.life = droneInfo.photon_3_life;
								enymyDroneInfo.time = droneInfo.photon_3_time;
								break;
							case 4:
								enymyDroneInfo.life = droneInfo.photon_4_life;
								enymyDroneInfo.time = droneInfo.photon_4_time;
								break;
							case 5:
								enymyDroneInfo.life = droneInfo.photon_5_life;
								enymyDroneInfo.time = droneInfo.photon_5_time;
								break;
							case 6:
								enymyDroneInfo.life = droneInfo.photon_6_life;
								enymyDroneInfo.time = droneInfo.photon_6_time;
								break;							
							case 7:
								enymyDroneInfo.life = droneInfo.photon_7_life;
								enymyDroneInfo.time = droneInfo.photon_7_time;
								break;
							case 8:
								enymyDroneInfo.life = droneInfo.photon_8_life;
								enymyDroneInfo.time = droneInfo.photon_8_time;
								break;
							case 9:
								enymyDroneInfo.life = droneInfo.photon_9_life;
								enymyDroneInfo.time = droneInfo.photon_9_time;
								break;
							}
						}
						else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Graviton)
						{
							switch(_missionNumber)
							{
							case 0:
							case 1:
								enymyDroneInfo.life = droneInfo.graviton_1_life;
								enymyDroneInfo.time = droneInfo.graviton_1_time;
								break;
							case 2:
								enymyDroneInfo.life = droneInfo.graviton_2_life;
								enymyDroneInfo.time = droneInfo.graviton_2_time;
								break;
							case 3:
								enymyDroneInfo.life = droneInfo.graviton_3_life;
								enymyDroneInfo.time = droneInfo.graviton_3_time;
								break;
							case 4:
								enymyDroneInfo.life = droneInfo.graviton_4_life;
								enymyDroneInfo.time = droneInfo.graviton_4_time;
								break;
							case 5:
								enymyDroneInfo.life = droneInfo.graviton_5_life;
								enymyDroneInfo.time = droneInfo.graviton_5_time;
								break;
							case 6:
								enymyDroneInfo.life = droneInfo.graviton_6_life;
								enymyDroneInfo.time = droneInfo.graviton_6_time;
								break;
							case 7:
								enymyDroneInfo.life = droneInfo.graviton_7_life;
								enymyDroneInfo.time = droneInfo.graviton_7_time;
								break;
							case 8:
								enymyDroneInfo.life = droneInfo.graviton_8_life;
								enymyDroneInfo.time = droneInfo.graviton_8_time;
								break;
							case 9:
								enymyDroneInfo.life = droneInfo.graviton_9_life;
								enymyDroneInfo.time = droneInfo.graviton_9_time;
								break;
							}
						}
						else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Gluon)
						{
							switch(_missionNumber)
							{
							case 0:
							case 1:
								enymyDroneInfo.life = droneInfo.gluon_1_life;
								enymyDroneInfo.time = droneInfo.gluon_1_time;
								break;
							case 2:
								enymyDroneInfo.life = droneInfo.gluon_2_life;
								enymyDroneInfo.time = droneInfo.gluon_2_time;
								break;
							case 3:
								enymyDroneInfo.life = droneInfo.gluon_3_life;
								enymyDroneInfo.time = droneInfo.gluon_3_time;
								break;
							case 4:
								enymyDroneInfo.life = droneInfo.gluon_4_life;
								enymyDroneInfo.time = droneInfo.gluon_4_time;
								break;
							case 5:
								enymyDroneInfo.life = droneInfo.gluon_5_life;
								enymyDroneInfo.time = droneInfo.gluon_5_time;
								break;
							case 6:
								enymyDroneInfo.life = droneInfo.gluon_6_life;
								enymyDroneInfo.time = droneInfo.gluon_6_time;
								break;
							case 7:
								enymyDroneInfo.life = droneInfo.gluon_7_life;
								enymyDroneInfo.time = droneInfo.gluon_7_time;
								break;
							case 8:
								enymyDroneInfo.life = droneInfo.gluon_8_life;
								enymyDroneInfo.time = droneInfo.gluon_8_time;
								break;
							case 9:
								enymyDroneInfo.life = droneInfo.gluon_9_life;
								enymyDroneInfo.time = droneInfo.gluon_9_time;
								break;
							}
						}
						else if(_kindOfMissionZone == GlobalConfig.MissionZoneKindOf.Boson)
						{
							switch(_missionNumber)
							{
							case 0:
							case 1:
								enymyDroneInfo.life = droneInfo.boson_1_life;
								enymyDroneInfo.time = droneInfo.boson_1_time;
								break;
							case 2:
								enymyDroneInfo.life = droneInfo.boson_2_life;
								enymyDroneInfo.time = droneInfo.boson_2_time;
								break;
							case 3:
								enymyDroneInfo.life = droneInfo.boson_3_life;
								enymyDroneInfo.time = droneInfo.boson_3_time;
								break;
							case 4:
								enymyDroneInfo.life = droneInfo.boson_4_life;
								enymyDroneInfo.time = droneInfo.boson_4_time;
								break;
							case 5:
								enymyDroneInfo.life = droneInfo.boson_5_life;
								enymyDroneInfo.time = droneInfo.boson_5_time;
								break;
							case 6:
								enymyDroneInfo.life = droneInfo.boson_6_life;
								enymyDroneInfo.time = droneInfo.boson_6_time;
								break;
							case 7:
								enymyDroneInfo.life = droneInfo.boson_7_life;
								enymyDroneInfo.time = droneInfo.boson_7_time;
								break;
							case 8:
								enymyDroneInfo.life = droneInfo.boson_8_life;
								enymyDroneInfo.time = droneInfo.boson_8_time;
								break;
							case 9:
								enymyDroneInfo.life = droneInfo.boson_9_life;
								enymyDroneInfo.time = droneInfo.boson_9_time;
								break;
							}
						}
						
					}
					else
					{
						// Regular drones take weapon, life, defence and damage from their level
						// stats.
						enymyDroneInfo.wp_id = droneInfo.wp_id;
						enymyDroneInfo.life = droneInfo.life;
						enymyDroneInfo.def = droneInfo.def;
						enymyDroneInfo.dmg = droneInfo.dmg;
						// Only DarkSpace1 to DarkSpace10 enemies also carry time and special
						// damage settings; the dmg_type enum is stored as its integer value.
						if((int)enymyDroneInfo.kindOfDrone >= (int)GlobalConfig.DroneKindOf.DarkSpace1_Eego &&
						   (int)enymyDroneInfo.kindOfDrone <= (int)GlobalConfig.DroneKindOf.DarkSpace10_Leader_Crux)
						{
							enymyDroneInfo.time = droneInfo.time;
							enymyDroneInfo.dmg_turn = droneInfo.dmg_turn;
							enymyDroneInfo.dmg_type = (int) droneInfo.dmg_type;
							// The Leader Crux always gets a dmg_turn of 2, which overrides the
							// table value copied above, and its dmg_value is never copied.
							if(enymyDroneInfo.kindOfDrone == GlobalConfig.DroneKindOf.DarkSpace10_Leader_Crux)
							{
								enymyDroneInfo.dmg_turn = 2;
							}
							else
							{
								enymyDroneInfo.dmg_value = droneInfo.dmg_value;
							}
						}
					}
					// The display name is copied for towers and regular drones alike.
					enymyDroneInfo.displayname = droneInfo.displayName;
					
					returnData.arrayOfEnymyDroneInfo.Add(enymyDroneInfo);
				}
				
				// Only the first matching entry is used; any later duplicates of the same group
				// and mission are ignored.
				break;
			}
		}
		
		return returnData;
	}
	
	/// <summary>
	/// Counts the top-level entries in a zone's mission file, which is every object in the array
	/// whether or not its group field matches the zone. The file is parsed again on every call.
	/// </summary>
	public static int GetMissionCount(GlobalConfig.MissionZoneKindOf kindOfMissionZone)
	{
		string missionInfoText = GetMissionInfoTextData(kindOfMissionZone);
		List<object> missionInfoArray = (List<object>)BBJson.Deserialize(missionInfoText);
		BBDebug.Log("##### MISSION COUNT = " + missionInfoArray.Count);
		return missionInfoArray.Count;
	}
	
	/// <summary>
	/// Returns the cached PvP table text, loading it from the persistent folder on first use.
	/// </summary>
	private static string GetPvpDroneWeaponInfoTextData()
	{
		string returnData = string.Empty;
		
		// Same empty-means-unloaded rule as the other caches.
		if(__DATA_PVP_DRONE_WEAPONINFO == string.Empty)
		{
			returnData = ES2.Load<string>(Application.persistentDataPath + "/" + KEY_PVP_DRONE_WEAPON_INFO);
			__DATA_PVP_DRONE_WEAPONINFO = returnData;
		}
		else
		{
			returnData = __DATA_PVP_DRONE_WEAPONINFO;
		}
		
		return returnData;
	}
	
	/// <summary>
	/// Builds the weapon and attack settings that a PvP enemy drone of the given kind uses. A new
	/// result is always created, but the lookup below requires the kind to be present in the table.
	/// </summary>
	public static PvpEnymyDroneWeaponInfo GetPvpDroneWeaponInfo(GlobalConfig.DroneKindOf _kindOfDrone)
	{
		PvpEnymyDroneWeaponInfo returnData = new PvpEnymyDroneWeaponInfo();

		string dataText = GetPvpDroneWeaponInfoTextData();
		// Logs the whole table text on each call, along with the requested kind's number and name.
		BBDebug.Log("JSON : " + dataText);
		BBDebug.Log("Pvp EnymDrone KindOf : " + (int)_kindOfDrone + "   :"  + _kindOfDrone);
		Dictionary<string, object> droneInfoArray = (Dictionary<string, object>)BBJson.Deserialize(dataText);

		// Unlike GetDroneInfoData, this lookup uses the indexer directly, so a kind missing from
		// the table throws a KeyNotFoundException instead of returning null.
		Dictionary<string, object>data = (Dictionary<string, object>) droneInfoArray[((int)_kindOfDrone).ToString()];

		returnData.kindOfDrone = _kindOfDrone;
		returnData.kindOfWeapon = (GlobalConfig.WeaponKindOf)Convert.ToInt32(data["wp_id"]);
		
		// The normal attack and the two special attacks each have a sub-object holding a damage
		// type number and a count. The type numbers are cast straight to DamageType.
		Dictionary<string, object> atkType = (Dictionary<string, object>) data["dmg_type"];
		returnData.atk_type = (GlobalConfig.DamageType) Convert.ToInt32(atkType["type"]);
		returnData.atk_cnt = Convert.ToInt32(atkType["cnt"]);
		
		Dictionary<string, object> spl1 = (Dictionary<string, object>) data["SPL1"];
		returnData.spl1_type = (GlobalConfig.DamageType) Convert.ToInt32(spl1["type"]);
		returnData.spl1_cnt = Convert.ToInt32(spl1["cnt"]);
		
		Dictionary<string, object> spl2 = (Dictionary<string, object>) data["SPL2"];
		returnData.spl2_type = (GlobalConfig.DamageType) Convert.ToInt32(spl2["type"]);
		returnData.spl2_cnt = Convert.ToInt32(spl2["cnt"]);
		
		// The returned object is filled on every path that gets this far, because any missing key
		// or sub-object throws before this point.
		return returnData;
	}
}
