/// <summary>
/// Awake stretches the layer vertically when the shared is_iPhone5 flag is set, Start then
/// activates the sky backdrop and records its kind, and Show or Hide toggle the whole object.
/// </summary>
public class BackgroundLayer : UnityEngine.MonoBehaviour {
	// Background
	public UnityEngine.GameObject backgroundSkyObj;

	public BackgroundLayer.BackgroundKindOf kindOfBackground;


	private void  Awake (){

		if(MyShared.shared().is_iPhone5) {		
			// Only Y is scaled, so the backdrop grows taller while its width stays unchanged.
			gameObject.transform.localScale = new UnityEngine.Vector3(1.0f, 1.1833333f, 1.0f);
		}

	}


	// Use this for initialization
	private void  Start (){	
		SetBackground();
	}

	private void Update() {

	}

	/// <summary>
	/// Start calls this, so the sky is showing before the first frame.
	/// </summary>
	public void  SetBackground (){

		backgroundSkyObj.SetActive(true);
		kindOfBackground = BackgroundLayer.BackgroundKindOf.SkyBackground;
	}

	public void  Show (){
		gameObject.SetActive(true);
	}

	public void  Hide (){
		gameObject.SetActive(false);
	}

	public enum BackgroundKindOf {
		SkyBackground = 0,
		NightBackground = 1,
		SpaceBackground = 2,
		TwilightBackground = 3
	}
}
