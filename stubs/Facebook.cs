// Stand-in for the Facebook SDK (namespace Facebook.Unity). There is no Facebook here: Init marks
// the SDK initialised and calls back at once, and ActivateApp prints a line.
using System;

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init (Action onInitComplete, Action<bool> onHideUnity = null)
		{
			IsInitialized = true;
			onInitComplete ();
		}

		public static void ActivateApp () => UnityEngine.Debug.Log ("Facebook app activated");
	}
}
