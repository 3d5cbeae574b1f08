// Stand-in for Google Play Games: a sign-in and leaderboard service held in memory. Sign-in succeeds
// unless refuseSignIn is set; it writes what it reports and shows.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance;
		/// <summary>
		/// Set by a test to make sign-in fail.
		/// </summary>
		public static bool refuseSignIn;

		bool signedIn;
		Dictionary<string, long> bestScores	=	new Dictionary<string, long>();
		HashSet<string> unlocked	=	new HashSet<string>();

		public static void Activate()
		{
			Instance		=	new PlayGamesPlatform();
			Social.Active	=	Instance;
		}

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return signedIn; } }

		public void Authenticate(Action<bool> callback)
		{
			signedIn	=	!refuseSignIn;
			Debug.Log("Play Games: sign-in " + (signedIn ? "succeeded" : "failed"));
			callback(signedIn);
		}

		public void SignOut() { signedIn = false; }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if(signedIn && (!bestScores.TryGetValue(board, out best) || score > best))	bestScores[board] = score;
			Debug.Log("Play Games: score " + score + " to " + board);
			callback(signedIn);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if(signedIn && progress >= 100)	unlocked.Add(achievementID);
			Debug.Log("Play Games: progress " + progress + " on " + achievementID);
			callback(signedIn);
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("Play Games leaderboards: " + string.Join(", ", bestScores));
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("Play Games achievements: " + string.Join(", ", unlocked));
		}
	}
}
