// Minimal VisitManager until ../VisitManager.cs joins the build with the visits: only what the header reads.
public class VisitManager : UnityEngine.MonoBehaviour {
	public static bool VisitMode;
}
