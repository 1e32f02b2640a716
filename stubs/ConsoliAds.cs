// Stand-in for the ConsoliAds ad service, which is not rebuilt: it logs, and a rewarded video is
// shown at once, in full.
using System;
using UnityEngine;

public class ConsoliAds
{
	public static ConsoliAds Instance { get; } = new ConsoliAds();
	public static event Action onRewardedVideoAdShownEvent;

	public void LogScreen(string text) => Debug.Log("Ad screen: " + text);

	internal static void RewardedVideoShown() => onRewardedVideoAdShownEvent?.Invoke();
}

public static class ConsoliGSSUtills
{
	public static void showAd(Consoli.AdNetIndex net)
	{
		Debug.Log("Rewarded video shown by " + net);
		ConsoliAds.RewardedVideoShown();
	}
}

public static class Consoli
{
	public enum AdNetIndex { chartboost }
}
