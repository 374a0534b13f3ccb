/*
 * Creates and removes the game scene's five popups: backup, battery charge, Facebook share, oil
 * charge and oil empty. Each Show method instantiates its prefab as a child of this object at
 * local position (320, 300, 0), keeps the popup component in a field and calls that component's
 * Show. The matching Hide method calls the component's Hide, destroys its GameObject and clears
 * the field.
 */
using UnityEngine;

public class PopupManageForGameScene : MonoBehaviour {
	
	// 백업
	public   GameObject     prefab_BackupPop;
	/// <summary>
	/// Set only by ShowBackupPopup and cleared by HideBackupPopup, so a Hide must follow a Show. A
	/// second Show replaces the reference, and Hide then destroys only the newest popup.
	/// </summary>
	BackupPopup             cp_backupPop;
	
	// 배터리 교체 
	public   GameObject     prefab_BatteryChargePop;
	BatteryChargePopupForGameScene      cp_batteryChragePop;
	
	// 페북공유 
	public   GameObject     prefab_facebookPop;
	FacebookPopupForGameScene           cp_facebookPop;
	
	// 연료 교체 
	public   GameObject     prefab_oilChargePop;
	OilChargePopupForGameScene          cp_oilChargePop;
	
	// 연료 부족 
	public   GameObject     prefab_oilEmptyPop;
	OilEmptyPopupForGameScene           cp_oilEmptyPop;
	
	public	 GameManager	cp_gameManager;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// The given ID and name are passed straight to the popup's Show.
	/// </summary>
	public void ShowBackupPopup ( string _myID, string _myName ) {
		GameObject newPop = Instantiate(prefab_BackupPop) as GameObject;
		// Parenting happens before localPosition is set, so the position is relative to this
		// object.
		newPop.transform.parent = this.gameObject.transform;
		newPop.transform.localPosition = new Vector3(320f, 300f, 0f);
		cp_backupPop = newPop.GetComponent<BackupPopup>();
		cp_backupPop.Show(_myID, _myName);
	}
	
	public void HideBackupPopup () {
		cp_backupPop.Hide();
		// Clearing the field after Destroy pairs each Show with exactly one Hide.
		Destroy(cp_backupPop.gameObject);
		cp_backupPop = null;
	}
	
	/// <summary>
	/// Uses the same create, parent, place and show sequence as the backup popup, with no
	/// arguments; the remaining popups repeat it.
	/// </summary>
	public void ShowBatteryChargePopup () {
		GameObject newPop = Instantiate(prefab_BatteryChargePop) as GameObject;
		newPop.transform.parent = this.gameObject.transform;
		newPop.transform.localPosition = new Vector3(320f, 300f, 0f);
		cp_batteryChragePop = newPop.GetComponent<BatteryChargePopupForGameScene>();
		cp_batteryChragePop.Show();
	}
	
	public void HideBatteryChargePopup () {
		cp_batteryChragePop.Hide();
		Destroy(cp_batteryChragePop.gameObject);
		cp_batteryChragePop = null;
	}
	
	public void ShowFacebookPopup () {
		GameObject newPop = Instantiate(prefab_facebookPop) as GameObject;
		newPop.transform.parent = this.gameObject.transform;
		newPop.transform.localPosition = new Vector3(320f, 300f, 0f);
		cp_facebookPop = newPop.GetComponent<FacebookPopupForGameScene>();
		cp_facebookPop.Show();
	}
	
	public void HideFacebookPopup () {
		cp_facebookPop.Hide();
		Destroy(cp_facebookPop.gameObject);
		cp_facebookPop = null;
	}
	
	public void ShowOilChargePopup () {
		GameObject newPop = Instantiate(prefab_oilChargePop) as GameObject;
		newPop.transform.parent = this.gameObject.transform;
		newPop.transform.localPosition = new Vector3(320f, 300f, 0f);
		cp_oilChargePop = newPop.GetComponent<OilChargePopupForGameScene>();
		cp_oilChargePop.Show();
	}
	
	public void HideOilChargePopup () {
		cp_oilChargePop.Hide();
		Destroy(cp_oilChargePop.gameObject);
		cp_oilChargePop = null;
	}
	
	public void ShowOilEmptyPopup () {
		GameObject newPop = Instantiate(prefab_oilEmptyPop) as GameObject;
		newPop.transform.parent = this.gameObject.transform;
		newPop.transform.localPosition = new Vector3(320f, 300f, 0f);
		cp_oilEmptyPop = newPop.GetComponent<OilEmptyPopupForGameScene>();
		cp_oilEmptyPop.Show();
	}
	
	public void HideOilEmptyPopup () {
		cp_oilEmptyPop.Hide();
		Destroy(cp_oilEmptyPop.gameObject);
		cp_oilEmptyPop = null;
	}
}
