/*
 * Moves a heart sprite one unit up from a given object over half a second; when it ends it takes
 * one life_2, saves, and sends the callback message to the target. HeartAnimeNum counts the
 * animations still running.
 */
using UnityEngine;

/// <summary>
/// Heart's twin for player stages: it spends a life_2.
/// </summary>
public class Heart2 : MonoBehaviour {
	public static int HeartAnimeNum;

	public UISprite sprite;

	GameObject target;
	string callback;

	public void PlayAnimation(GameObject target, string callback, GameObject from) {
		this.target = target;
		this.callback = callback;
		HeartAnimeNum++;
		sprite.gameObject.SetActive(true);
		sprite.transform.position = from.transform.position;
		// iTween calls Finish on this object when the move completes, and that is where the count
		// drops again.
		iTween.MoveTo(sprite.gameObject, iTween.Hash("y", from.transform.position.y + 1f, "time", 0.5f, "oncomplete", "Finish", "oncompletetarget", gameObject));
	}

	void Finish() {
		HeartAnimeNum--;
		SaveData.instance.data.life_2--;
		SaveData.instance.Save();
		target.SendMessage(callback);
	}
}
