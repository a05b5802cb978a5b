using UnityEngine;

/// <summary>
/// The purchase and grant window. Only the grant of lives that the video reward gives, until issue 10's
/// BuyDiamondWindow joins it.
/// </summary>
public class BuyDiamondWindow : MonoBehaviour {
	public enum Category {
		LifeUp
	}

	public static void GetItem(Category category, int id, int num, int identity, bool save) {
		switch(category) {
		case Category.LifeUp:
			SaveData.instance.data.chancePoint += num;
			break;
		}
		if(save) {
			SaveData.instance.Save();
		}
	}

	public static void SetSpriteName(UISprite sprite, Category category, int id, bool pixelPerfect) {
		sprite.spriteName = category.ToString();
	}
}
