using UnityEngine;

/// <summary>
/// A piece of furniture of the cage: the item of its category in use, its sprite
/// ("<category>_<item>") and its place, kept in the database.
/// </summary>
public class FurnitureManager : MonoBehaviour {
	public ORMAccess.CategoryType category;
	/// <summary>
	/// -1 = none in use: the furniture is hidden.
	/// </summary>
	public int itemNo = -1;
	public UISprite itemSprite;
	public UIPanel panel;
	public StationaryMove stationaryMove;
	public Tbl_User_Item useItem;
	bool rotateFlag;
	float rotateSpeed;

	void Start() {
		Init();
		ChangeSprite(itemNo);
	}

	void Update() {
		if(rotateFlag) {
			itemSprite.transform.localEulerAngles += new Vector3(0, 0, rotateSpeed * Time.deltaTime);
		}
	}

	/// <summary>
	/// Unless the item is already given, takes the one in use: the visited friend's or the player's own,
	/// at its saved place.
	/// </summary>
	public void Init() {
		if(itemNo > 0 || useItem != null) {
			UpdatePositionFromDatabase();
			return;
		}
		if(VisitManager.VisitMode) {
			VisitManager.Item item = VisitManager.GetItemInfo(category);
			if(item != null) {
				itemNo = item.id;
				SetPosition(item.x, item.y);
			}
			return;
		}
		useItem = SaveData.instance.oRMAccess.GetDataItemOne(category, ORMAccess.UseFlagType.Cage1);
		UpdatePositionFromDatabase();
	}

	public void ChangeSprite(int itemNo) {
		this.itemNo = itemNo;
		gameObject.SetActive(itemNo > 0);
		itemSprite.spriteName = string.Concat(category.ToString().ToLower(), "_", itemNo);
	}

	/// <summary>
	/// Spins the sprite by speed degrees a second while on.
	/// </summary>
	public void SetRotate(bool flag, float speed) {
		rotateFlag = flag;
		rotateSpeed = speed;
	}

	/// <summary>
	/// Places the furniture where the database holds it (state01, state02; state05 set once placed).
	/// </summary>
	public void UpdatePositionFromDatabase() {
		if(useItem == null) {
			return;
		}
		itemNo = useItem.item_id;
		if(useItem.state05 != (int)ORMAccess.State05Type.NotUse) {
			SetPosition(useItem.state01, useItem.state02);
		}
	}

	/// <summary>
	/// Keeps where the furniture stands for the item in use.
	/// </summary>
	public void UpdatePositionDatabase() {
		if(VisitManager.VisitMode || itemNo <= 0) {
			return;
		}
		SaveData.instance.oRMAccess.UpdatePosition(category, itemNo, 0, transform.localPosition, ORMAccess.State05Type.Use);
		useItem = SaveData.instance.oRMAccess.GetDataItemOne(category, itemNo, 0);
	}

	void SetPosition(int x, int y) {
		transform.localPosition = new Vector3(x, y, transform.localPosition.z);
	}
}
