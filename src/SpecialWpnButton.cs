/*
 * Switches a skill button between usable and locked: turning it on enables its tk2dUIItem and
 * hides the lock object, and turning it off does the reverse.
 */
using UnityEngine;

public class SpecialWpnButton : MonoBehaviour {
	public GameObject lockGrilOBJ;
	public tk2dUIItem cp_tkedUIItem;

	public bool isEnable = true;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	#region Button_Mthod
		/// <summary>
		/// Both references must be assigned in the Inspector, since either call throws when one is
		/// missing.
		/// </summary>
		public void SetButtonEnable(bool _isEnable) {
			isEnable = _isEnable;
			if(isEnable) {
				this.cp_tkedUIItem.enabled = true;
				lockGrilOBJ.SetActive(false);
			} else {
				this.cp_tkedUIItem.enabled = false;
				lockGrilOBJ.SetActive(true);
			}
		}
	#endregion
}
