// 미션 한 스테이지의 적 드론 정보 (미션 스키마 + 드론 스키마)
public class EnymyDroneInfo
{
	public int stageNumber;
	public GlobalConfig.DroneKindOf kindOfDrone;
	public GlobalConfig.DroneRaceKindOf kindOfRace;
	public int char_level;
	public string displayname = string.Empty;
	
	public int rwd_exp;
	public int rwd_gold;
	
	public GlobalConfig.WeaponKindOf wp_id;
	public int life;
	public int dmg;
	public int def;
	public int time;
	
	public int dmg_type;
	public int dmg_turn;
	public int dmg_value;
}
