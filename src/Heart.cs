using UnityEngine;

/// <summary>
/// The life a stage start costs: it flies off the play button, then one life is spent and the callback
/// sent. The header leaves the lives in flight out of its count.
/// </summary>
public class Heart : MonoBehaviour {
	public static int HeartAnimeNum;

	public UISprite sprite;

	GameObject target;
	string callback;
	bool free;

	public void PlayAnimation(GameObject target, string callback, GameObject from, bool free) {
		this.target = target;
		this.callback = callback;
		this.free = free;
		if(free) {
			Finish();
			return;
		}
		HeartAnimeNum++;
		sprite.gameObject.SetActive(true);
		sprite.transform.position = from.transform.position;
		iTween.MoveTo(sprite.gameObject, iTween.Hash("y", from.transform.position.y + 1f, "time", 0.5f, "oncomplete", "Finish", "oncompletetarget", gameObject));
	}

	// Difficult stages free of charge: no life is shown on the button.
	public void Free() {
		sprite.gameObject.SetActive(false);
	}

	void Finish() {
		if(!free) {
			HeartAnimeNum--;
			SaveData.instance.data.chancePoint--;
			SaveData.instance.Save();
		}
		target.SendMessage(callback);
	}
}
