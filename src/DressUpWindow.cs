using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The dress-up window (minimal: what the cage and DressUpItem use).
/// </summary>
public class DressUpWindow : MonoBehaviour {
	public DressUp.Type baseCategory;
	public List<DressUpItem> dressUpItemList = new List<DressUpItem>();
	public BuyDiamondButton dressCapacityPlusButton;
	public HamsterAnimation animalsAnimation;

	public void CreateShopitemList() {
	}

	public void UpdateStatus() {
	}
}
