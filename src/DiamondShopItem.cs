using National.GIAP.StoreKitEx;
using UnityEngine;

/// <summary>
/// One row of the diamond shop or the coin shop. A diamond row is bought through its store
/// buttons; a coin row's click exchanges diamonds for its coins.
/// </summary>
public class DiamondShopItem : MonoBehaviour {
	public int index;
	public UISprite itemSprite;
	public UISprite saleSprite;
	public UILabel addNumLabel;
	public UILabel velueLabel;
	public UILabel descriptionLabel;
	public UILabel bonusLabel;
	public GameObject bonusObj;
	public BillingControllerCustom billingControllerCustom;
	public BuyButtonController buyButtonController;

	public DiamondShop.DiamondInfo diamondInfo;
	// Set by the coin shop on its rows.
	[System.NonSerialized]
	public CoinShop coinShop;

	void OnClick() {
		if(coinShop != null) {
			coinShop.BuyCoin(diamondInfo);
		}
	}
}
