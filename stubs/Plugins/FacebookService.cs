// Stand-in for the Facebook sign-in SDK: logs in as FB_USER_ID / FB_USER_NAME from the environment, fails when unset.
using System;

public static class FacebookService {
	public static bool IsLoggedIn { get; private set; }
	public static void Login(Action<string, string> onSuccess, Action<string> onFail) {
		string id = Environment.GetEnvironmentVariable("FB_USER_ID"), name = Environment.GetEnvironmentVariable("FB_USER_NAME");
		IsLoggedIn = !string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(name);
		if (IsLoggedIn) onSuccess(id, name); else onFail("no user");
	}
}
