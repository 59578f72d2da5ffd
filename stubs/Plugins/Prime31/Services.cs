// Stand-in for Prime31's Play Game Services, Flurry Analytics and Utils for Android: no Google Play Games or Flurry service here; calls are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		/// <summary>
		/// This only prints; the Prime31 plug-in starts a Google Play Games sign-in here.
		/// </summary>
		public static void authenticate()
		{
			Debug.Log("[PlayGames] sign-in");
		}

		public static void showLeaderboards()
		{
			Debug.Log("[PlayGames] leaderboards shown");
		}

		public static void showAchievements()
		{
			Debug.Log("[PlayGames] achievements shown");
		}

		public static void submitScore(string leaderboardId, long score)
		{
			Debug.Log("[PlayGames] score " + score + " -> " + leaderboardId);
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification = true)
		{
			Debug.Log("[PlayGames] achievement unlocked: " + achievementId);
		}
	}

	public static class FlurryAnalytics
	{
		public static void startSession(string apiKey, bool enableCrashReporting)
		{
			Debug.Log("[Flurry] session started");
		}

		public static void logEvent(string eventName, Dictionary<string, string> parameters)
		{
			Debug.Log("[Flurry] " + eventName + " " + Utils.Describe(parameters));
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(Describe(obj));
		}

		internal static string Describe(object obj)
		{
			if (obj == null)
			{
				return "null";
			}
			if (obj is IDictionary dictionary)
			{
				return "{ " + string.Join(", ", dictionary.Keys.Cast<object>().Select(key => key + ": " + Describe(dictionary[key]))) + " }";
			}
			if (obj is IEnumerable list && !(obj is string))
			{
				return "[ " + string.Join(", ", list.Cast<object>().Select(Describe)) + " ]";
			}
			return obj.ToString();
		}
	}
}
