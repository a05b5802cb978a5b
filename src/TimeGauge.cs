using UnityEngine;

/// <summary>
/// The stage's time limit: runs down while not stopped, at speed (the slow item halves it); the
/// gauge and the label show what is left. A stage without a limit never runs out.
/// </summary>
public class TimeGauge : MonoBehaviour {
	public UISprite gauge;
	public UILabel timeLabel;
	public bool stop = true;
	public float speed = 1f;

	float total;
	float rest;

	public void Init(float total) {
		this.total = rest = total;
	}

	public bool TimeUp {
		get { return total > 0f && rest <= 0f; }
	}

	void Update() {
		if(stop || total <= 0f) {
			return;
		}
		rest = Mathf.Max(0f, rest - Time.deltaTime * speed);
		gauge.fillAmount = rest / total;
		timeLabel.text = Mathf.CeilToInt(rest).ToString();
	}
}
