using UnityEngine;

/// <summary>
/// The training level: points from strokes and cleaning add up to trainingExp; each row of
/// trainingList is the exp that ends a level, and the last row repeats the one before it at the top.
/// </summary>
public class TrainingLevelManager : MonoBehaviour {
	const float PointTime = 0.5f;

	public TrainingLevelMeter trainingLevelMeter;
	/// <summary>
	/// Flies from where the point was earned to the meter.
	/// </summary>
	public UISprite pointSprite;
	public MessageWindow levelUpWindow;

	/// <summary>
	/// The level now, from 1 to the number of rows.
	/// </summary>
	public static int ChangeLevelNum() {
		int level = 1;
		foreach(Mst_Training row in SaveData.instance.trainingList) {
			if(SaveData.instance.data.trainingExp >= row.exp) {
				level++;
			}
		}
		return Mathf.Max(1, Mathf.Min(level, SaveData.instance.trainingList.Count));
	}

	/// <summary>
	/// A stroke's point flies as a heart, a cleaning's as a star; a new level opens the window.
	/// </summary>
	public void AddLevelPoint(int point, bool stroke, Vector3 pos, Vector3 scale) {
		int level = ChangeLevelNum();
		SaveData.instance.data.trainingExp += point;
		SaveData.instance.Save();

		UISprite effect = Instantiate(pointSprite);
		effect.transform.parent = pointSprite.transform.parent;
		effect.transform.localPosition = pos;
		effect.transform.localScale = scale;
		effect.spriteName = stroke ? "point_heart" : "point_star";
		effect.gameObject.SetActive(true);
		iTween.MoveTo(effect.gameObject, iTween.Hash("position", trainingLevelMeter.transform.localPosition, "islocal", true, "time", PointTime
			, "oncomplete", "PointEnd", "oncompletetarget", gameObject, "oncompleteparams", effect.gameObject));

		trainingLevelMeter.UpdateLevel();
		if(ChangeLevelNum() > level) {
			levelUpWindow.text = MainManager.Japanese(false) ? "育成レベル" + ChangeLevelNum() + "になったよ！" : "Training level " + ChangeLevelNum() + "!";
			levelUpWindow.Open();
		}
	}

	void PointEnd(GameObject effect) {
		Destroy(effect);
	}
}
