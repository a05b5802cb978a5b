using UnityEngine;

/// <summary>
/// An item slot of the ready window: the owned count, lock and check marks, and the button that buys it.
/// </summary>
public class StageItem : MonoBehaviour {
	public UILabel numLabel;
	public UISprite itemSprite;
	public UISprite lockSprite;
	public UISprite checkSprite;
	public BuyDiamondButton.ItemType itemType;
	public BuyDiamondButton buyButton;
	public bool update;
}
