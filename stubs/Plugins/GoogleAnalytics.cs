// Stand-in for the Google Analytics plugin: the instance is always there and prints each logged screen.
using UnityEngine;

public class GoogleAnalytics {
	public static readonly GoogleAnalytics instance = new GoogleAnalytics();
	public static implicit operator bool(GoogleAnalytics ga) { return ga != null; }
	public void LogScreen(string title) { Debug.Log("GoogleAnalytics LogScreen " + title); }
}
