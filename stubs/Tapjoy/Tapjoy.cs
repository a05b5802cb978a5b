// Stand-in for the Tapjoy SDK: nothing is sent.
namespace TapjoyUnity {
	public static class Tapjoy {
		public static void GetCurrencyBalance() {
		}
		public static void TrackEvent(string name, long value) {
		}
	}
}
