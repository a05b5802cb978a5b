// Minimal UnlockManager until ../UnlockManager.cs joins the build with the puzzle stage: the stage
// select asks it for unlocks after a new stage opens; none are announced here.
public class UnlockManager : UnityEngine.MonoBehaviour {
	public void CheckUnlockItem() {
	}
}
