// Stand-in for Unity's ads service, which can't be reached here: it is always ready once
// initialised, prints a line for each ad instead of showing it, and every rewarded video finishes.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static bool isSupported => true;

		public static void Initialize(string appId, bool testMode)
		{
			initialized = true;
		}

		public static bool IsReady() => initialized;

		public static bool IsReady(string placementId) => initialized;

		public static void Show()
		{
			Console.WriteLine("ad: a full-screen ad was shown");
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("ad: the " + placementId + " played to the end");
			options.resultCallback(ShowResult.Finished);
		}
	}
}
