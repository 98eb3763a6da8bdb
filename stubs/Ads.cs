// Stand-ins for the ad services (AdMob, LeadBolt, Chartboost): they only log that an ad was asked for.
using UnityEngine;

public static class AdMob {
	public static void showInterstitial() { Debug.Log("AdMob interstitial asked for"); }
}
public static class LeadBoltWrapper {
	public static void LoadInterstitial() { Debug.Log("LeadBolt interstitial asked for"); }
}
namespace ChartboostSDK {
	public enum CBLocation { Default }
	public static class CBExternal {
		public static void showInterstitial(CBLocation location) { Debug.Log("Chartboost interstitial asked for: " + location); }
	}
}
