/*
 * Shows a "not enough currency" prompt and sends the player to the matching shop. A caller first
 * passes the missing currency to SetCurrencyType, which sets the icon and message. It then opens
 * messageWindow. ClickCheckWindow later opens the diamond or coin shop for the currency stored by
 * that last call.
 */
using UnityEngine;

public class BuyCheckWindow : MonoBehaviour {
	private BuyDiamondButton.CurrencyType currencyType;
	public MessageWindow messageWindow;
	[SerializeField]
	private MessageWindow diamondShopWindow;
	[SerializeField]
	private MessageWindow coinShopWindow;
	[SerializeField]
	private UISprite sprite;
	[SerializeField]
	private UILabel label;

	#region メソッド

	/// <summary>
	/// Stores the currency for a later ClickCheckWindow call. When sprite or label is assigned, it
	/// also swaps the icon and the shortage message. A null sprite or label is skipped. The message
	/// language follows MainManager's Japanese check.
	/// </summary>
	public void SetCurrencyType (BuyDiamondButton.CurrencyType type) {
		currencyType = type;

		if(sprite != null) {
			switch (currencyType) {
			case BuyDiamondButton.CurrencyType.Diamond:
				sprite.spriteName = "diamond";
				break;
			case BuyDiamondButton.CurrencyType.Coin:
				sprite.spriteName = ("coin");
				break;
			}
		}

		if(label != null) {
			if (MainManager.instance.GetLanguageIsJapanese()) {
				switch(currencyType){
				case BuyDiamondButton.CurrencyType.Diamond:
					label.text = "どんぐり " + "がたりません。";
					break;
				case BuyDiamondButton.CurrencyType.Coin:
					label.text = "コイン" + "がたりません。";
					break;
				}
			} else {
				switch(currencyType){
				case BuyDiamondButton.CurrencyType.Diamond:
					label.text = "You don't have enough Nuts.";
					break;
				case BuyDiamondButton.CurrencyType.Coin:
					label.text = "You don't have enough coin.";
					break;
				}
			}
		}
	}

	/// <summary>
	/// Opens the shop for the currency stored by SetCurrencyType by raising that window's openFlag.
	/// If that shop window isn't assigned, nothing opens.
	/// </summary>
	public void ClickCheckWindow () {
		switch(currencyType){
		case BuyDiamondButton.CurrencyType.Diamond:
			if (this.diamondShopWindow != null) {
				this.diamondShopWindow.openFlag = true;
			}
			break;
		case BuyDiamondButton.CurrencyType.Coin:
			if (this.coinShopWindow != null) {
				this.coinShopWindow.openFlag = true;
			}
			break;
		}
	}

	#endregion
}
