// Stand-in for the Prime31 plugins: the P31RestKit namespace and Etcetera's Android review event (never raised: no market here).
using System;

namespace P31RestKit {
	public class P31Rest {}
}

public static class EtceteraAndroidManager {
	public static event Action askForReviewWillOpenMarketEvent;
}
