// Stand-in for the Google Play Games plug-in: signs in at once and keeps reported achievement progress in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class Achievement : IAchievement
	{
		public string id { get; set; }
		public double percentCompleted { get; set; }
	}
}

namespace GooglePlayGames
{
	using GooglePlayGames.BasicApi;

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;

		private readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
		private bool signedIn;

		/// <summary>Makes Play Games the active Social platform.</summary>
		public static PlayGamesPlatform Activate()
		{
			if (!(Social.Active is PlayGamesPlatform)) Social.Active = new PlayGamesPlatform();
			Debug.Log("PlayGamesPlatform activated");
			return (PlayGamesPlatform)Social.Active;
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return signedIn; } }

		public void Authenticate(Action<bool> callback)
		{
			signedIn = true;
			Debug.Log("PlayGamesPlatform: signed in");
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!signedIn)
			{
				callback(false);
				return;
			}
			if (!achievements.TryGetValue(achievementID, out Achievement a)) achievements[achievementID] = a = new Achievement { id = achievementID };
			a.percentCompleted = Math.Max(a.percentCompleted, progress);
			Debug.Log("PlayGamesPlatform: progress " + achievementID + " " + a.percentCompleted);
			callback(true);
		}

		public void LoadAchievements(Action<IAchievement[]> callback) { callback(achievements.Values.ToArray<IAchievement>()); }

		/// <summary>
		/// Only a log line is written here; the real plug-in opens the Play Games achievements
		/// screen.
		/// </summary>
		public void ShowAchievementsUI() { Debug.Log("PlayGamesPlatform: achievements shown (" + achievements.Count + ")"); }
	}
}
