// Stand-in for Unity Ads (namespace UnityEngine.Advertisements). There is no ad network here: a
// rewarded video is always ready, and showing it answers at once with nextResult.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>What the user does with the next video; the host or a test sets it.</summary>
		public static ShowResult nextResult = ShowResult.Finished;

		public static bool IsReady (string placementId) => true;

		public static void Show (string placementId, ShowOptions options)
		{
			Debug.Log ("Video " + placementId + ": " + nextResult);
			options.resultCallback (nextResult);
		}
	}
}
