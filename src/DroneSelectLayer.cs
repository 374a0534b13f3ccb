/*
 * Each button handler plays the shared click effect, shows the one profile window, then fills it
 * for a fixed drone kind, using a sound component looked up once in Awake.
 */
using UnityEngine;

public class DroneSelectLayer : MonoBehaviour {

	public WindowLeaderDroneProfile cp_windowLeaderDroneProfile;
	public HttpsManager cp_httpsManager;

	SoundManager		cp_soundManager;
	

	void Awake ()
	{
		// Requires an object tagged SoundManager in the scene; if none exists, FindWithTag returns
		// null and this line throws.
		cp_soundManager		= GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
	}

	void Start ()
	{
		if (MyShared.shared().is_iPhone5) {
			// Moves the layer 62 units along its local y axis, once per Start.
			gameObject.transform.Translate(new Vector3(0, 62, 0));
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void Show ()
	{
		gameObject.SetActive(true);
	}
	
	public void Hide ()
	{
		// Destroys the layer rather than deactivating it, so it is gone after Hide.
		Destroy(gameObject);
	}

	public void PushedPhoton ()
	{
		cp_soundManager.effectButtonClick ();
		cp_windowLeaderDroneProfile.Show ();
		// The window is shown before it is initialised with the chosen kind.
		cp_windowLeaderDroneProfile.InitLeaderDroneProfileWindow (GlobalConfig.DroneKindOf.Photon10_Leader_Magnone);
	}
	
	public void PushedBoson ()
	{
		cp_soundManager.effectButtonClick ();
		cp_windowLeaderDroneProfile.Show ();
		cp_windowLeaderDroneProfile.InitLeaderDroneProfileWindow (GlobalConfig.DroneKindOf.Boson10_LightCroach);
	}

	public void PushedGluon ()
	{
		cp_soundManager.effectButtonClick ();
		cp_windowLeaderDroneProfile.Show ();
		cp_windowLeaderDroneProfile.InitLeaderDroneProfileWindow (GlobalConfig.DroneKindOf.Gluon10_Leader_Blaster);
	}
	
	public void PushedGraviton ()
	{
		cp_soundManager.effectButtonClick ();
		cp_windowLeaderDroneProfile.Show ();
		cp_windowLeaderDroneProfile.InitLeaderDroneProfileWindow (GlobalConfig.DroneKindOf.Graviton10_Leader_Basher);
	}
}
