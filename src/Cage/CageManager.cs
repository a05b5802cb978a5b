using UnityEngine;

/// <summary>
/// Minimal stand-in for src/CageManager.cs (the cage, issue 9) until that file comes into the
/// build: only the members the shop's ShopItem and TabItem call. Delete it then.
/// </summary>
public class CageManager : MonoBehaviour {
	public DecorationManager decorationManager;

	public void ChangeFurnitureSprite(BuyDiamondWindow.Category category, int itemId, int oldItemId) {
	}

	public void ClickShopBowlTab(BuyDiamondWindow.Category category) {
	}
}
