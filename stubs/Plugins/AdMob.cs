// Stand-in for the AdMob plugin: hiding the banner prints the call.
using UnityEngine;

public static class AdMobPlugin {
	public static void HideBannerView() { Debug.Log("AdMob HideBannerView"); }
}
