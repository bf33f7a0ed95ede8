// Stand-in for Prime31's Game Center binding (Apple's sign-in and leaderboard service), which is not rebuilt:
// the members that the scripts call, doing nothing. This build switches Game Center off itself
// (GameCenterController sets GameInfo.gameCenter to false), so none of them is reached.
public enum GameCenterLeaderboardTimeScope { AllTime }

public class GameCenterLeaderboard { }

public class GameCenterScore
{
	public string alias;
	public int value;
	public int rank;
}

public static class GameCenterBinding
{
	public static void reportScore(long score, string leaderboardId) { }

	public static void reportAchievement(string identifier, float percentComplete) { }

	/// <summary>
	/// Never answers; the plugin reports scores through an event.
	/// </summary>
	public static void retrieveScores(bool friendsOnly, GameCenterLeaderboardTimeScope timeScope, int start, int end, string leaderboardId) { }

	public static void showLeaderboardWithTimeScopeAndLeaderboard(GameCenterLeaderboardTimeScope timeScope, string leaderboardId) { }

	public static void showAchievements() { }
}
