// Stand-in for iTween, the tween library: a small working replacement. Each tween is a component on its
// object that moves, scales or rotates it with the game clock; every ease runs as linear.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInBounce, easeInOutBounce }
	public enum LoopType { none, loop, pingPong }

	string kind;
	Hashtable args;
	bool isLocal;
	float duration, elapsed;
	Vector3 from, to;

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		launch(target, "move", args);
	}

	public static void ScaleTo (GameObject target, Hashtable args) {
		launch(target, "scale", args);
	}

	public static void RotateTo (GameObject target, Hashtable args) {
		launch(target, "rotate", args);
	}

	public static void Pause (GameObject target) {
		foreach (iTween t in target.components.OfType<iTween>()) {
			t.enabled = false;
		}
	}

	public static void Resume (GameObject target) {
		foreach (iTween t in target.components.OfType<iTween>()) {
			t.enabled = true;
		}
	}

	public static void Stop (GameObject target) {
		foreach (iTween t in target.components.OfType<iTween>().ToArray()) {
			Destroy(t);
		}
	}

	/// <summary>
	/// A new tween of the same kind takes over from the running one; the axes not given stay.
	/// </summary>
	static void launch (GameObject target, string kind, Hashtable args) {
		foreach (iTween old in target.components.OfType<iTween>().Where(t => t.kind == kind).ToArray()) {
			Destroy(old);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		tween.duration = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.from = tween.to = tween.current();
		if (args.Contains("x")) tween.to.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) tween.to.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) tween.to.z = Convert.ToSingle(args["z"]);
	}

	Vector3 current () {
		if (kind == "scale") return transform.localScale;
		if (kind == "rotate") return transform.eulerAngles;
		return isLocal ? transform.localPosition : transform.position;
	}

	void apply (Vector3 value) {
		if (kind == "scale") transform.localScale = value;
		else if (kind == "rotate") transform.eulerAngles = value;
		else if (isLocal) transform.localPosition = value;
		else transform.position = value;
	}

	/// <summary>
	/// At the end "onComplete" is sent to "oncompletetarget" (the tweened object when not given); loops never end.
	/// </summary>
	void Update () {
		elapsed += Time.deltaTime;
		float t = duration > 0 ? elapsed / duration : 1;
		string loop = Convert.ToString(args["looptype"]);
		if (loop.Equals("pingPong", StringComparison.OrdinalIgnoreCase)) {
			apply(from + (to - from) * (1 - Math.Abs(t % 2 - 1)));
		} else if (loop.Equals("loop", StringComparison.OrdinalIgnoreCase)) {
			apply(from + (to - from) * (t % 1));
		} else {
			apply(from + (to - from) * Math.Min(t, 1));
			if (t >= 1) {
				Destroy(this);
				string done = args["oncomplete"] as string;
				if (!string.IsNullOrEmpty(done)) {
					(args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(done);
				}
			}
		}
	}
}
