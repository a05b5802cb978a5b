using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cage's shop: one ShopItem row, cloned from shopItemBase, per catalogue item of the chosen
/// tab's category, marked owned, placed or locked from the database.
/// </summary>
public class ShopWindow : MonoBehaviour {
	public BuyDiamondWindow.Category baseCategory = BuyDiamondWindow.Category.Bed;
	public bool nonTab;
	public UIPanel draggablePanel;
	public MessageWindow messageWindow;
	public ShopItem shopItemBase;

	private const float DistanceY = -110f;
	private List<ShopItem> shopItemList = new List<ShopItem>();

	void Start() {
		CreateShopitemList();
	}

	public void CreateShopitemList() {
		foreach(ShopItem old in shopItemList) {
			Destroy(old.gameObject);
		}
		shopItemList.Clear();
		// A scene without the shop's row template lists nothing.
		if(shopItemBase == null) {
			return;
		}
		ORMAccess.CategoryType type = (ORMAccess.CategoryType)(baseCategory - BuyDiamondWindow.Category.Cat + 1);
		shopItemBase.gameObject.SetActive(true);
		for(int i = 0; i < BuyDiamondButton.itemList.Length; i++) {
			BuyDiamondButton.Item row = BuyDiamondButton.itemList[i];
			if(row.category != baseCategory) {
				continue;
			}
			ShopItem item = Instantiate(shopItemBase);
			item.transform.parent = shopItemBase.transform.parent;
			item.transform.localPosition = shopItemBase.transform.localPosition + Vector3.up * DistanceY * shopItemList.Count;
			item.itemType = (BuyDiamondButton.ItemType)i;
			item.category = baseCategory;
			List<Tbl_User_Item> owned = SaveData.instance.oRMAccess.GetDataItemList(type, row.addNum);
			item.haveFlag = owned.Count > 0;
			item.useFlag = owned.Exists(o => o.use_flag == (int)ORMAccess.UseFlagType.Cage1);
			if(baseCategory == BuyDiamondWindow.Category.Cat) {
				item.lockFlag = row.unlockLevel > SaveData.instance.data.level;
			} else {
				// A grade is sold once the one before it is owned.
				item.lockFlag = row.addNum > 1 && SaveData.instance.oRMAccess.GetDataItemList(type, row.addNum - 1).Count == 0;
			}
			shopItemList.Add(item);
		}
		shopItemBase.gameObject.SetActive(false);
	}
}
