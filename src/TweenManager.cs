/*
 * Starts the tween, label and particle effects on a UI object and its hierarchy. OnActiveAll
 * enables the position, scale and label components on this object and plays every particle system
 * below it. OnActiveTweenAll repeats OnActiveAll on each descendant that has a TweenManager. The
 * static skip methods walk a hierarchy and set position and scale tween durations to zero.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class TweenManager : MonoBehaviour {
	public void OnActiveAll() {
		this.OnActivePosition();
		this.OnActiveScale();
		this.OnActiveLabel();
		this.OnActiveParticleAllPlay();
	}

	public void OnActivePosition() {
		// Unity returns an empty array when no such component exists, so in that case the loop
		// does nothing.
		TweenPosition[] components = base.GetComponents<TweenPosition>();
		if (components != null) {
			for (int i = 0; i < components.Length; i++) {
				if (components[i] != null) {
					components[i].enabled = true;
				}
			}
		}
	}

	public void OnActiveScale() {
		TweenScale[] components = base.GetComponents<TweenScale>();
		if (components != null) {
			for (int i = 0; i < components.Length; i++) {
				if (components[i] != null) {
					components[i].enabled = true;
				}
			}
		}
	}

	public void OnActiveLabel() {
		UILabel[] components = base.GetComponents<UILabel>();
		if (components != null) {
			for (int i = 0; i < components.Length; i++) {
				if (components[i] != null) {
					components[i].enabled = true;
				}
			}
		}
	}

	public void OnActiveParticleAllPlay() {
		this.OnActiveParticleAllPlayRoop(base.gameObject);
	}

	/// <summary>
	/// Depth first: a child's descendants are played before the child itself, and the object passed
	/// in is not played.
	/// </summary>
	public void OnActiveParticleAllPlayRoop(GameObject gameObject) {
		for (int i = 0; i < gameObject.transform.childCount; i++) {
			Transform child = gameObject.transform.GetChild(i);
			if (child != null) {
				this.OnActiveParticleAllPlayRoop(child.gameObject);
				if (child.GetComponent<ParticleSystem>() != null) {
					child.GetComponent<ParticleSystem>().Play();
				}
			}
		}
	}

	public void OnActiveTweenAll() {
		this.OnActiveTweenAllRoop(base.gameObject);
	}

	/// <summary>
	/// Only descendants are visited, so this object's own OnActiveAll is not called here.
	/// </summary>
	public void OnActiveTweenAllRoop(GameObject gameObject) {
		for (int i = 0; i < gameObject.transform.childCount; i++) {
			Transform child = gameObject.transform.GetChild(i);
			if (child != null) {
				this.OnActiveTweenAllRoop(child.gameObject);
				TweenManager component = child.GetComponent<TweenManager>();
				if (component != null) {
					component.OnActiveAll();
				}
			}
		}
	}

	public static void TweenSkipAll(GameObject gameObject) {
		TweenManager.TweenSkipAllRoop(gameObject);
	}

	/// <summary>
	/// Depth first like the other walks, and the object passed in is skipped; GetComponent returns
	/// a single component, so only the first TweenPosition and TweenScale on each descendant are
	/// changed.
	/// </summary>
	public static void TweenSkipAllRoop(GameObject gameObject) {
		for (int i = 0; i < gameObject.transform.childCount; i++) {
			Transform child = gameObject.transform.GetChild(i);
			if (child != null) {
				TweenManager.TweenSkipAllRoop(child.gameObject);
				TweenManager.PositionSkip(child);
				TweenManager.ScaleSkip(child);
			}
		}
	}

	public static void ScaleSkip(Transform transform) {
		if (transform == null) {
			return;
		}
		TweenScale component = transform.GetComponent<TweenScale>();
		if (component == null) {
			return;
		}
		component.duration = 0f;
	}

	public static void PositionSkip(Transform transform) {
		if (transform == null) {
			return;
		}
		TweenPosition component = transform.GetComponent<TweenPosition>();
		if (component == null) {
			return;
		}
		component.duration = 0f;
	}
}
