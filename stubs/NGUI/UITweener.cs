// Replacement for NGUI's tweens: while enabled, each frame moves the value from 'from' to 'to' over duration seconds, then the tween disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	float factor;

	void Update() {
		factor = duration > 0f ? Mathf.Clamp01(factor + Time.deltaTime / duration) : 1f;
		Sample(factor);
		if(factor >= 1f) { enabled = false; }
	}

	public void ResetToBeginning() {
		factor = 0f;
		Sample(0f);
	}

	protected abstract void Sample(float t);
}

public class TweenColor : UITweener {
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(float t) {
		UIWidget w = GetComponent<UIWidget>();
		if(w != null) { w.color = Color.Lerp(from, to, t); }
	}
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float t) { transform.localPosition = from + (to - from) * t; }
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float t) { transform.localScale = from + (to - from) * t; }
}
