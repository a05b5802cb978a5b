// Stand-in for the Cross plugin's store billing on Android: the store's product ids and the buy button. The store
// answers every purchase unpaid; only a test that sets Paid makes it answer paid.
using UnityEngine;

namespace Cross.Android {
	public enum BillingProductId {
		diamond1, diamond2, diamond3, diamond4, diamond5,
		cat1, cat2, cat3, cat4, cat5, cat6, cat7, cat8, cat9, cat10, cat11, cat12, cat13, cat14, cat15, cat16, cat17,
		cat18, cat19, cat20, cat21, cat22, cat23, cat24, cat25, cat26, cat27, cat28, cat29, cat30, cat31, cat32, cat33,
	}

	public abstract class BillingController : MonoBehaviour {
		public static bool Paid;
		public BillingProductId BillingProductId;

		// A click asks the store to buy the product; Success runs when the store answers paid.
		void OnClick() {
			if(Paid) { Success(); }
		}

		protected abstract void Success();
	}
}
