// Stand-in for the ad service (not the real service): supported, ready once initialised; Show
// plays the ad at once and reports Finished.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		internal static bool s_initialized;

		/// <summary>The zones of the ads shown ("default" for the plain one).</summary>
		public static readonly List<string> Shown = new List<string>();

		public static bool isSupported { get { return true; } }

		public static void Initialize(string gameId, bool testMode)
		{
			Console.WriteLine("[ads] initialise " + gameId);
			s_initialized = true;
		}

		public static bool IsReady(string zoneId = null) { return s_initialized; }

		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			Shown.Add(zoneId ?? "default");
			Console.WriteLine("[ads] show " + (zoneId ?? "default"));
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
