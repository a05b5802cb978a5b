using UnityEngine;

/// <summary>
/// The window that shows or gives an item (minimal until the shops come): the item kinds and their
/// sprites.
/// </summary>
public class BuyDiamondWindow : MonoBehaviour {
	public enum Category {
		Cat,
		Bed,
		Bowl,
		Pool,
		Ground,
		Food,
		BackGround,
		Fence,
		Hurdle,
		Toy,
		Decoration,
		Wheel,
		Slide,
		Swing,
		Diamond,
		LifeUp,
		DressUpGacha,
	}

	public static void SetSpriteName(UISprite sprite, Category category, int id, bool icon) {
		sprite.spriteName = category.ToString().ToLower() + "_" + id;
	}

	public void Close() {
		gameObject.SetActive(false);
	}
}
