using UnityEngine;

/// <summary>
/// Minimal stand-in for src/CageManager.cs (the cage, issue 9) until that file comes into the
/// build: only the members the shop, the header and the visits call. Delete it then.
/// </summary>
public class CageManager : MonoBehaviour {
	public static int catNum;
	public static bool DressUpScene;
	public static bool DressUpScenePrev;
	public static bool OpenVisitWindow;
	public static bool OpenVisitorWindow;
	public static bool notOpenWindow;
	public DecorationManager decorationManager;

	static public bool CatTutorialFlag {
		get { return PlayerPrefs.GetInt("CatTutorialFlagKey", 0) == 1; }
		set {
			if(value) { PlayerPrefs.SetInt("CatTutorialFlagKey", 1); }
		}
	}

	public void ChangeFurnitureSprite(BuyDiamondWindow.Category category, int itemId, int oldItemId) {
	}

	public void ClickShopBowlTab(BuyDiamondWindow.Category category) {
	}
}
