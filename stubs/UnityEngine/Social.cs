// Stand-in for Unity's Social API: it forwards to Social.Active, which a platform such as Play Games sets; until then no user is signed in.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void ShowAchievementsUI();
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		private static ISocialPlatform active;

		/// <summary>Null resets it to a platform on which sign-in fails.</summary>
		public static ISocialPlatform Active { get { return active ?? (active = new NoPlatform()); } set { active = value; } }

		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }

		private sealed class NoPlatform : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser { get { return this; } }
			public bool authenticated { get { return false; } }
			public void Authenticate(Action<bool> callback) { callback(false); }
			public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
			public void LoadAchievements(Action<IAchievement[]> callback) { callback(new IAchievement[0]); }
			public void ShowAchievementsUI() { Player.Report("Social: no platform to show achievements"); }
		}
	}
}
