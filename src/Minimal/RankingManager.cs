// Minimal RankingManager until ../RankingManager.cs joins the build with the rankings: only what the header sets.
public class RankingManager : UnityEngine.MonoBehaviour {
	public static bool stageSelectToRankingFlag;
}
