// Minimal AndroidBackButtonCustom until ../AndroidBackButtonCustom.cs joins the build: only what the header sets.
public class AndroidBackButtonCustom : UnityEngine.MonoBehaviour {
	public static bool EventRankingFlag;
	public static bool WeeklyEventRankingFlag;
}
