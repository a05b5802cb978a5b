	/// <summary>
	/// Google Play Games leaderboards, each labelled with its identifier key.
	/// </summary>
	public enum GooglePlayGamesLeaderboardId
	{
		[Cross.EnumLabel("LEADERBOARD_ID_STROKE")]
		Stroke,
		[Cross.EnumLabel("LEADERBOARD_ID_FOOD")]
		Food,
	}
