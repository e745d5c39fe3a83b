// Stand-in for Unity Ads (UnityEngine.Advertisements): no video network here. Ads are supported and
// ready once Initialize has run; a shown video plays to its end and reports Finished to
// ShowOptions.resultCallback on the next frame, after Show has returned. Each call writes a line
// to the log.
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
		public static bool isSupported
		{
			get { return true; }
		}

		public static bool isInitialized;

		public static void Initialize(string gameId)
		{
			isInitialized = true;
			Debug.Log("Advertisement: initialised " + gameId);
		}

		public static bool IsReady()
		{
			return isInitialized;
		}

		public static bool IsReady(string placementId)
		{
			return isInitialized;
		}

		public static void Show(ShowOptions options)
		{
			Show(null, options);
		}

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
			Debug.Log("Advertisement: video " + placementId + " " + result);
			if (options != null && options.resultCallback != null)
			{
				Engine.nextFrame.Add(() => options.resultCallback(result));
			}
		}
	}
}
