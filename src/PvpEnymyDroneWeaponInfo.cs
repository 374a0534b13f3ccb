// PVP 상대 드론의 무기 정보 (pvp_drone_info.dat)
public class PvpEnymyDroneWeaponInfo
{
	public GlobalConfig.DroneKindOf kindOfDrone;
	public GlobalConfig.WeaponKindOf kindOfWeapon;
	
	/// <summary>
	/// Each damage type pairs with the count field after it: first the basic attack, then two
	/// special slots.
	/// </summary>
	public GlobalConfig.DamageType atk_type;
	public int atk_cnt;
	
	public GlobalConfig.DamageType spl1_type;
	public int spl1_cnt;
	
	public GlobalConfig.DamageType spl2_type;
	public int spl2_cnt;
}
