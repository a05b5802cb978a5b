// Replacement for the iTween library: each call adds a component that moves its target's value over frames,
// then sends the "oncomplete" message to "oncompletetarget" (else the target).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType {
		linear,
		easeOutQuart
	}

	Hashtable args;
	Func<Vector3> read;
	Action<Vector3> write;
	Vector3 start, end;
	float time, elapsed;

	// Name, value, name, value...
	public static Hashtable Hash(params object[] args) {
		var table = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2) { table[args[i]] = args[i + 1]; }
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Transform t = target.transform;
		bool local = args["islocal"] is bool b && b;
		Launch(target, args, "position", () => local ? t.localPosition : t.position, v => { if(local) { t.localPosition = v; } else { t.position = v; } }, false);
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Transform t = target.transform;
		Launch(target, args, "scale", () => t.localScale, v => t.localScale = v, false);
	}

	static void Launch(GameObject target, Hashtable args, string key, Func<Vector3> read, Action<Vector3> write, bool from) {
		Vector3 value = read();
		if(args[key] is Vector3 v) { value = v; }
		if(args.Contains("x")) { value.x = Convert.ToSingle(args["x"]); }
		if(args.Contains("y")) { value.y = Convert.ToSingle(args["y"]); }
		if(args.Contains("z")) { value.z = Convert.ToSingle(args["z"]); }
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.read = read;
		tween.write = write;
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.start = from ? value : read();
		tween.end = from ? read() : value;
		write(tween.start);
	}

	void Update() {
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		write(start + (end - start) * t);
		if(t < 1f) { return; }
		Destroy(this);
		if(args["oncomplete"] is string method) {
			GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
			target.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}
}
