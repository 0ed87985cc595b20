using UnityEngine;

namespace GameAnalyticsSDK
{
	/// <summary>
	/// The GameAnalytics example's score: targets add to it, and the floor ends the game, reporting the score and
	/// starting again.
	/// </summary>
	public static class GA_ExampleHighScore
	{
		private static int score;

		public static int Score
		{
			get { return score; }
		}

		public static void AddScore(int points, string targetName, Vector3 position)
		{
			score += points;
			Debug.Log("Score " + score + " (+" + points + " from " + targetName + " at " + position + ")");
		}

		public static void GameOver(Vector3 position)
		{
			Debug.Log("Game over at " + position + ": score " + score);
			score = 0;
		}
	}
}
