/// <summary>
/// The diamond shop's store button: a paid purchase adds the pack's diamonds, with its bonus
/// while the first-play bonus runs, and counts them toward the VIP tiers.
/// </summary>
public class BillingControllerCustom : Cross.Android.BillingController {
	protected override void Success() {
		DiamondShop.DiamondInfo info = DiamondShop.GetDiamondInfo(BillingProductId.ToString());
		if(info == null) {
			return;
		}
		SaveData.Data data = SaveData.instance.data;
		int before = data.diamondPoint;
		data.diamondPoint += info.num + (data.firstPlayTimer > 0 ? info.bonusNum : 0);
		data.buyNutsNum += info.num;
		SaveData.instance.Save();
		BuyDiamondWindow.SendUserItemsData((int)BuyDiamondWindow.Category.Diamond, 0, info.index, data.diamondPoint - before, 0, 0, info.valueJP, before, data.diamondPoint);
	}
}
