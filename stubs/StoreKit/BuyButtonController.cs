// Stand-in for the GIAP StoreKit plugin (the iOS store): its buy button keeps the product id; the Android player
// never buys through it.
namespace National.GIAP.StoreKitEx {
	public class BuyButtonController : UnityEngine.MonoBehaviour {
		public string productIdentifier;
	}
}
