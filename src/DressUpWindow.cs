/*
 * Builds a grid of DressUpItem clones, one for each item number of the chosen dress type, and a
 * tab message rebuilds it for another type. UpdateStatus reads the worn item of every type and its
 * value from SaveData, asks the master data for the combined race status, and writes the four
 * figures to their labels.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The dress-up window: one DressUpItem, cloned from dressUpItemBase, per item of the chosen type,
/// and the race status the worn items give at their levels.
/// </summary>
public class DressUpWindow : MonoBehaviour {
	public DressUp.Type baseCategory;
	public List<DressUpItem> dressUpItemList = new List<DressUpItem>();
	public DressUpItem dressUpItemBase;
	public BuyDiamondButton dressCapacityPlusButton;
	public HamsterAnimation animalsAnimation;
	public UILabel staminaLabel;
	public UILabel gluttonousLabel;
	public UILabel gutsLabel;
	public UILabel speedLabel;

	const int RowNum = 5;
	const float DistanceX = 110f;
	const float DistanceY = -130f;

	void Start() {
		CreateShopitemList();
		animalsAnimation.SetDress();
		UpdateStatus();
	}

	public void CreateShopitemList() {
		foreach(DressUpItem old in dressUpItemList) {
			Destroy(old.gameObject);
		}
		dressUpItemList.Clear();
		// The base is active while it is cloned, so the clones start active (Instantiate copies
		// that state); the base is then hidden again.
		dressUpItemBase.gameObject.SetActive(true);
		for(int i = 0; i < DressUp.TypeItemMax[(int)baseCategory]; i++) {
			DressUpItem item = Instantiate(dressUpItemBase);
			item.transform.parent = dressUpItemBase.transform.parent;
			// Five per row, 110 across and 130 down: item 7 lands at column 2, row 1, an offset of
			// (220, -130).
			item.transform.localPosition = dressUpItemBase.transform.localPosition + new Vector3(DistanceX * (i % RowNum), DistanceY * (i / RowNum), 0f);
			item.category = baseCategory;
			// Item numbers start at 1.
			item.itemNo = i + 1;
			dressUpItemList.Add(item);
		}
		dressUpItemBase.gameObject.SetActive(false);
	}

	// A tab: its dress type's number, as its button sends it.
	void ChangeCategory(string type) {
		// int.Parse throws FormatException if the tab sends anything that is not a number.
		baseCategory = (DressUp.Type)int.Parse(type);
		CreateShopitemList();
	}

	public void UpdateStatus() {
		// Both arrays have one slot per dress type, indexed by the type's int value.
		var id = new int[(int)DressUp.Type.Max];
		var level = new int[(int)DressUp.Type.Max];
		for(int type = 0; type < (int)DressUp.Type.Max; type++) {
			id[type] = SaveData.instance.GetUseDress((DressUp.Type)type);
			level[type] = -SaveData.instance.GetDress((DressUp.Type)type, id[type]);
		}
		Mst_Accessory status = SaveData.instance.oRMAccessMst.GetRaceMst_ParamaterAll(id[0], level[0], id[2], level[2], id[1], level[1]);
		staminaLabel.text = status.stamina.ToString();
		gluttonousLabel.text = status.gluttonous.ToString();
		gutsLabel.text = status.guts.ToString();
		speedLabel.text = status.speed.ToString();
	}
}
