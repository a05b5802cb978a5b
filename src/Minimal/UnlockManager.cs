// Minimal UnlockManager until ../UnlockManager.cs joins the build with the puzzle stage: the stage
// select asks it for unlocks after a new stage opens; none are announced here. The cage's achievement
// is only logged.
public class UnlockManager : UnityEngine.MonoBehaviour {
	public void CheckUnlockItem() {
	}

	public void UnlockAchieve(BuyDiamondWindow.Category category, int itemId, int itemNum) {
		UnityEngine.Debug.Log("Achievement: " + category + " " + itemId + " x" + itemNum);
	}
}
