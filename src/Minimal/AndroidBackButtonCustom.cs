// Minimal AndroidBackButtonCustom until ../AndroidBackButtonCustom.cs joins the build: only what the header and the ranking set.
public class AndroidBackButtonCustom : UnityEngine.MonoBehaviour {
	public static bool EventRankingFlag;
	public static bool WeeklyEventRankingFlag;
	public static bool NormalRankingFlag;
}
