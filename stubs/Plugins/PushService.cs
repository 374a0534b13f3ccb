// Stand-in for the device push service: registration answers a new token; the host delivers messages.
using System;

public static class PushService {
	public static bool FailRegistration;
	public static event Action<string> MessageReceived;
	public static void Register(Action<string> onToken, Action onFail) {
		if (FailRegistration) onFail(); else onToken(Guid.NewGuid().ToString("N"));
	}
	public static void Unregister() {}
	public static void Deliver(string text) { if (MessageReceived != null) MessageReceived(text); }
}
