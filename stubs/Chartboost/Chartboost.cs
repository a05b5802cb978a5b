// Stand-in for the Chartboost SDK: no rewarded video is ever cached, so none shows and no event fires.
using System;

namespace ChartboostSDK {
	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation();

		public override string ToString() { return "Default"; }
	}

	public static class Chartboost {
		public static Action<CBLocation> didCacheRewardedVideo;
		public static Action<CBLocation, int> didCompleteRewardedVideo;
		public static Action<CBLocation> didDismissRewardedVideo;
		public static Action<CBLocation> didCloseRewardedVideo;

		public static void cacheRewardedVideo(CBLocation location) {
		}

		public static bool hasRewardedVideo(CBLocation location) { return false; }

		public static void showRewardedVideo(CBLocation location) {
		}
	}
}
