// Stand-in for Unity's Social API, a sign-in service that is not rebuilt: nobody is signed in here,
// so nothing is authenticated or reported and no board has scores.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static LocalUser localUser { get; } = new LocalUser();
		public static void ReportScore(long score, string board, Action<bool> callback) => callback(false);
		public static void LoadScores(string leaderboardID, Action<IScore[]> callback) => callback(new IScore[0]);
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IScore
	{
		long value { get; }
	}

	public class LocalUser
	{
		public void Authenticate(Action<bool> callback) => callback(false);
	}
}
