// Stand-ins for the two ad services, which cannot be reached here: Unity's rewarded video
// (UnityEngine.Advertisements), whose every video is watched to the end, and the ConsoliAds
// interstitials, which print the placement instead of showing an ad.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static void Show (string placementId, ShowOptions options)
		{
			Engine.Log ("video " + placementId);
			options.resultCallback?.Invoke (ShowResult.Finished);
		}
	}
}

namespace ConsoliDLL { }

public class ConsoliAds
{
	public static ConsoliAds Instance = new ConsoliAds ();

	public void ShowInterstitial (int index) => Engine.Log ("interstitial " + index);
}
