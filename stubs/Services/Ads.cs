// Stand-in for the ad networks, the review prompt and the offer wall: they show nothing and never fail the game.
using System;
using UnityEngine;

namespace com.dornetro.unityLibraries {
	public static partial class LS {
		public class AdManager {
			static AdManager instance = new AdManager ();
			public static AdManager GetInstance () { return instance; }
			public void ShowSelect (params string[] ids) { }
			public void HideAll () { }
		}

		public static class AppStartTimeRectangleAd {
			public static bool waitingFirstLoop;
		}

		public static class FiveStarReview {
			public static bool waitingFirstLoop;
		}

		/// <summary>The real one shows an ad asking to confirm; here the app just quits.</summary>
		public static class AppFinishTimeConfirmAd {
			public static void Run () { Application.Quit (); }
		}
	}
}

public static class AdSetting {
	public static void Initialize () { }
	public static void IMobileFullScreenAd () { }
}

public static class OfferWall {
	public static void Open () { }
}
