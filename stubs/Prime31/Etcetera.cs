// Stand-in for the Android notifications and review plug-in, and for game services (not the real
// plug-ins): notifications are kept pending with their due time, scores and achievements are kept.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class EtceteraAndroidManager
	{
		public static event Action askForReviewWillOpenMarketEvent;

		internal static void ReviewWillOpenMarket() { askForReviewWillOpenMarketEvent?.Invoke(); }
	}

	public static class EtceteraAndroid
	{
		// Counted on from the clock in milliseconds, so that ids stay unique across runs as on the device.
		static int s_lastId = (int)(DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond % int.MaxValue);

		/// <summary>Pending notifications by id: title and due time.</summary>
		public static readonly Dictionary<int, KeyValuePair<string, DateTime>> Pending = new Dictionary<int, KeyValuePair<string, DateTime>>();

		public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, string smallIcon, string largeIcon, int requestCode)
		{
			int id = ++s_lastId;
			Pending[id] = new KeyValuePair<string, DateTime>(title, DateTime.Now.AddSeconds(secondsFromNow));
			Console.WriteLine("[notify] schedule #" + id + " in " + secondsFromNow + " s: " + title);
			return id;
		}

		public static void cancelNotification(int notificationId)
		{
			Console.WriteLine("[notify] cancel #" + notificationId);
			Pending.Remove(notificationId);
		}

		public static void openReviewPageInPlayStore(bool openListingIfRated)
		{
			Console.WriteLine("[review] open the store page");
			EtceteraAndroidManager.ReviewWillOpenMarket();
		}
	}

	public static class PlayGameServices
	{
		public static readonly List<KeyValuePair<string, long>> Scores = new List<KeyValuePair<string, long>>();
		public static readonly List<string> Achievements = new List<string>();

		public static void submitScore(string leaderboardId, long score, string scoreTag)
		{
			Console.WriteLine("[games] score " + score + " to " + leaderboardId);
			Scores.Add(new KeyValuePair<string, long>(leaderboardId, score));
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			Console.WriteLine("[games] achievement " + achievementId);
			Achievements.Add(achievementId);
		}
	}
}
