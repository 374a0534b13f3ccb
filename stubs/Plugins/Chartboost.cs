// Stand-in for the Chartboost ads SDK: showing an interstitial prints the call.
using UnityEngine;

namespace Chartboost {
	public static class CBBinding {
		public static void showInterstitial(string location) { Debug.Log("Chartboost showInterstitial " + location); }
	}
}
