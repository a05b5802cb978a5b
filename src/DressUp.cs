using UnityEngine;

/// <summary>
/// One dress slot on an animal: its sprite shows the item of its type that is worn (0 for none).
/// </summary>
public class DressUp : MonoBehaviour {
	public enum Type {
		Head,
		Clothes,
		Face,
		Max
	}

	/// <summary>
	/// The highest item number of each type.
	/// </summary>
	public static readonly int[] TypeItemMax = { 10, 10, 10 };

	public Type type;
	public UISprite sprite;
	int itemNo;

	public int ItemNo {
		get { return itemNo; }
		set {
			itemNo = value;
			Set();
		}
	}

	public void Set() {
		sprite.gameObject.SetActive(itemNo > 0);
		sprite.spriteName = "dress_" + ((int)type + 1) + "_" + itemNo;
	}
}
