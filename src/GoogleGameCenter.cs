using UnityEngine;

/// <summary>
/// The leaderboards. SubmitScore fetches the board's top score into topScoreInfo, then reports the
/// player's score.
/// </summary>
public class GoogleGameCenter {
	public const string leaderboard_most_kills__easy_mode = "most_kills_easy_mode";
	public const string leaderboard_most_kills__hard_mode = "most_kills_hard_mode";

	public class TopScore {
		public long score;
	}

	public static TopScore topScoreInfo = new TopScore ();

	public static void SubmitScore(string board, long score)
	{
		Social.LoadScores (board, scores => {
			topScoreInfo.score = scores.Length > 0 ? scores [0].value : 0;
		});
		Social.ReportScore (score, board, success => Debug.Log ("Score reported: " + success));
	}
}
