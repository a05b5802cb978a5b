// Stand-in for the Adfurikun SDK's reward video: no video is ready unless a test sets ready; playing one sends
// START then FINISH to the source object's MovieRewardCallback.
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour {
	public enum ADF_MovieStatus {
		START,
		PLAYING,
		FINISH,
		CHANCEPLAY_OK
	}

	public bool ready;
	GameObject source;

	public void setMovieRewardSrcObject(GameObject target) {
		source = target;
	}

	public bool isPreparedMovieReward() {
		return ready;
	}

	public void playMovieReward() {
		if(!ready || source == null) { return; }
		ready = false;
		source.SendMessage("MovieRewardCallback", new ArrayList { (int)ADF_MovieStatus.START, "movie", "" }, SendMessageOptions.DontRequireReceiver);
		source.SendMessage("MovieRewardCallback", new ArrayList { (int)ADF_MovieStatus.FINISH, "movie", "" }, SendMessageOptions.DontRequireReceiver);
	}
}
