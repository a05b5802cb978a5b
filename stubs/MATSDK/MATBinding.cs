// Stand-in for the MAT (Mobile App Tracking) SDK: sends nothing.
namespace MATSDK {
	public static class MATBinding {
		public static void Init(string advertiserId, string conversionKey) {
		}

		public static void MeasureSession() {
		}

		public static void SetUserId(string userId) {
		}

		/// <summary>
		/// Drops the event, while the real SDK reports it, with any revenue and currency set on it,
		/// to its tracking service.
		/// </summary>
		public static void MeasureEvent(MATEvent matEvent) {
		}
	}

	public class MATEvent {
		public string name;
		public double? revenue;
		public string currencyCode;
		public string advertiserRefId;

		public MATEvent(string name) {
			this.name = name;
		}
	}
}
