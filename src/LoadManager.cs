/*
 * Drives a full-screen black fade with a per-frame state machine. StartFadeOut or StartFadeIn
 * selects a Set state, which creates a Fade and moves to the running state. When the fade reports
 * done, the Finish state calls back into SceneManager. Fade-out ends by letting SceneManager swap
 * scenes and start the fade-in; fade-in ends by hiding the sprite, notifying SceneManager and
 * resting in None.
 */
using UnityEngine;
public class LoadManager : MonoBehaviour {
	public const float FADE_TIME = 0.5f;
	public UISprite background;
	public SceneManager scene;
	public enum Mode {
		None,
		FadeInSet,
		FadeIn,
		FinishFadeIn,
		FadeOutSet,
		FadeOut,
		FinishFadeOut
	}
	public class Fade {
		public UISprite sprite;
		public float time;
		public Color startColor;
		public Color endColor;
		public float startTime;
		public float progressTime;
		public Fade(UISprite sprite, float time, Color startColor, Color endColor) {
			this.sprite = sprite;
			this.time = time;
			this.startColor = startColor;
			this.endColor = endColor;
			this.sprite.color = this.startColor;
			// Timing uses real time, so the fade still runs when Time.timeScale is zero.
			progressTime = Time.realtimeSinceStartup;
		}
		public bool Update() {
			// Lerp clamps the ratio, so past the duration the color stays at endColor; with time
			// 0.5, 0.25 s in gives half alpha.
			sprite.color = Color.Lerp(startColor, endColor, (Time.realtimeSinceStartup - progressTime) / time);
			if(time <= Time.realtimeSinceStartup - progressTime) {
				return true;
			}
			return false;
		}
	}
	public Fade fade;
	/// <summary>
	/// Starts in FadeIn with no Fade, which idles until a Set state creates one.
	/// </summary>
	public Mode mode = Mode.FadeIn;
	// Update is called once per frame
	void Update() {
		switch(mode) {
		case Mode.None:
			None();
			break;
		case Mode.FadeInSet:
			FadeInSet();
			break;
		case Mode.FadeIn:
			FadeIn();
			break;
		case Mode.FinishFadeIn:
			FinishFadeIn();
			break;
		case Mode.FadeOutSet:
			FadeOutSet();
			break;
		case Mode.FadeOut:
			FadeOut();
			break;
		case Mode.FinishFadeOut:
			FinishFadeOut();
			break;
		}
	}
	void None() {
	}
	void FadeInSet() {
		background.enabled = true;
		fade = new Fade(background, FADE_TIME, new Color(0.0f, 0.0f, 0.0f, 1.0f), new Color(0, 0, 0, 0));
		mode = Mode.FadeIn;
	}
	void FadeIn() {
		if(fade != null) { if(fade.Update()) { mode = Mode.FinishFadeIn; } }
	}
	void FinishFadeIn() {
		background.enabled = false;
		scene.FinishFadeIn();
		mode = Mode.None;
	}
	void FadeOutSet() {
		background.enabled = true;
		fade = new Fade(background, FADE_TIME, new Color(0, 0, 0, 0), new Color(0.0f, 0.0f, 0.0f, 1.0f));
		mode = Mode.FadeOut;
	}
	void FadeOut() {
		if(fade != null) { if(fade.Update()) { mode = Mode.FinishFadeOut; } }
	}
	void FinishFadeOut() {
		// Mode stays FinishFadeOut here; SceneManager.FinishFadeOut calls StartFadeIn, which moves
		// it on.
		scene.FinishFadeOut();
	}
	public void StartFadeOut() {
		mode = Mode.FadeOutSet;
	}
	public void StartFadeIn() {
		mode = Mode.FadeInSet;
	}
}
