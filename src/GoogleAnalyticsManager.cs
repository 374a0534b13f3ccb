/*
 * Stays alive across scene loads and passes screen names to the GoogleAnalytics instance, doing
 * nothing when there is none.
 */
using UnityEngine;

// 구글 애널리틱스에 화면(이벤트) 이름을 남긴다
public class GoogleAnalyticsManager : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	public void RunGoogleAnalytics(string _screenName)
	{
		if(GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen(_screenName);
		}
	}
}
