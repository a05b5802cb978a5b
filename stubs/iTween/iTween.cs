// Replacement for the iTween library: each call adds a component that moves its target's position, scale or rotation
// over frames (after "delay", over "time" or at "speed", eased by "easetype"), then sends the "oncomplete" message to
// "oncompletetarget" (else the target). Keys are read without regard to case; "islocal" picks local values.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	/// <summary>
	/// Only these six ease types exist here, so a name that iTween knows but this enum lacks makes
	/// Enum.Parse throw.
	/// </summary>
	public enum EaseType {
		easeInBack,
		easeInOutBack,
		easeInOutCubic,
		easeOutBounce,
		easeOutQuart,
		linear
	}

	Hashtable args;
	Func<Vector3> read;
	Action<Vector3> write;
	Vector3 start, end;
	float time, delay, elapsed;
	EaseType ease;

	public static Hashtable Hash(params object[] args) {
		var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for(int i = 0; i + 1 < args.Length; i += 2) { table[args[i]] = args[i + 1]; }
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Move(target, args, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Move(target, args, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Scale(target, args, false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Scale(target, args, true); }
	public static void RotateTo(GameObject target, Hashtable args) {
		Transform t = target.transform;
		if(Local(args)) { Launch(target, args, "rotation", () => t.localEulerAngles, v => t.localEulerAngles = v, false); }
		else { Launch(target, args, "rotation", () => t.eulerAngles, v => t.eulerAngles = v, false); }
	}

	static bool Local(Hashtable args) { return args["islocal"] is bool local && local; }
	static void Move(GameObject target, Hashtable args, bool from) {
		Transform t = target.transform;
		if(Local(args)) { Launch(target, args, "position", () => t.localPosition, v => t.localPosition = v, from); }
		else { Launch(target, args, "position", () => t.position, v => t.position = v, from); }
	}
	static void Scale(GameObject target, Hashtable args, bool from) {
		Transform t = target.transform;
		Launch(target, args, "scale", () => t.localScale, v => t.localScale = v, from);
	}

	static void Launch(GameObject target, Hashtable args, string key, Func<Vector3> read, Action<Vector3> write, bool from) {
		args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		Vector3 now = read();
		Vector3 value = args[key] is Vector3 v ? v : now;
		if(args.Contains("x")) { value.x = Convert.ToSingle(args["x"]); }
		if(args.Contains("y")) { value.y = Convert.ToSingle(args["y"]); }
		if(args.Contains("z")) { value.z = Convert.ToSingle(args["z"]); }
		iTween tween = target.AddComponent<iTween>();
		// Keys other than those read here, such as looptype or onupdate, are ignored, while iTween
		// acts on them.
		tween.args = args;
		tween.read = read;
		tween.write = write;
		tween.start = from ? value : now;
		tween.end = from ? now : value;
		tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.time = args.Contains("speed") ? Vector3.Distance(tween.start, tween.end) / Convert.ToSingle(args["speed"])
			: args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		// With no easetype the stub eases linearly, while iTween defaults to easeOutExpo.
		tween.ease = args["easetype"] is EaseType e ? e : args["easetype"] is string name ? (EaseType)Enum.Parse(typeof(EaseType), name) : EaseType.linear;
		if(from) { write(tween.start); }
	}

	void Update() {
		elapsed += Time.deltaTime;
		if(elapsed < delay) { return; }
		float t = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
		write(start + (end - start) * Ease(t));
		if(t < 1f) { return; }
		Destroy(this);
		if(args["oncomplete"] is string method) {
			GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
			target.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}

	float Ease(float t) {
		const float s = 1.70158f;
		switch(ease) {
		case EaseType.easeInBack:
			return t * t * ((s + 1) * t - s);
		case EaseType.easeInOutBack:
			float u = t * 2, k = s * 1.525f;
			if(u < 1) { return 0.5f * u * u * ((k + 1) * u - k); }
			u -= 2;
			return 0.5f * (u * u * ((k + 1) * u + k) + 2);
		case EaseType.easeInOutCubic:
			return t < 0.5f ? 4 * t * t * t : 1 + 4 * (t - 1) * (t - 1) * (t - 1);
		case EaseType.easeOutBounce:
			if(t < 1 / 2.75f) { return 7.5625f * t * t; }
			if(t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if(t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		case EaseType.easeOutQuart:
			return 1 - (t - 1) * (t - 1) * (t - 1) * (t - 1);
		default:
			return t;
		}
	}
}
