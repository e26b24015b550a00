// A small working replacement for iTween, not iTween itself: own code written from the scripts'
// calls. MoveTo and ScaleTo tween localPosition or localScale linearly over game time, then send
// oncomplete with its parameter to the target; pingPong turns back at each end and keeps running.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// A running tween is a component of the object it moves, so it ends with that object, without a
/// callback.
/// </summary>
public class iTween : MonoBehaviour {
	public enum EaseType {
		linear
	}

	public enum LoopType {
		none,
		pingPong
	}

	string kind;
	Hashtable args;
	Vector3 from;
	Vector3 to;
	float elapsed;

	public static void MoveTo(GameObject target, Hashtable args) {
		Launch(target, "position", args);
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Launch(target, "scale", args);
	}

	/// <summary>
	/// A value tween runs from "from" to "to"; its only caller passes neither, so there is nothing
	/// to tween.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args) {
	}

	/// <summary>
	/// A tween of the same kind already running with the very same arguments goes on and the new
	/// one is dropped; with other arguments the new one replaces it.
	/// </summary>
	static void Launch(GameObject target, string kind, Hashtable args) {
		iTween running = target.components.OfType<iTween>().FirstOrDefault(t => t.kind == kind);
		if (running != null) {
			if (running.args.Count == args.Count && args.Keys.Cast<object>().All(k => Equals(running.args[k], args[k]))) {
				return;
			}
			Kill(running);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.from = tween.Value;
		tween.to = (Vector3)args[kind];
	}

	Vector3 Value {
		get { return kind == "position" ? transform.localPosition : transform.localScale; }
		set {
			if (kind == "position") {
				transform.localPosition = value;
			} else {
				transform.localScale = value;
			}
		}
	}

	void Update() {
		elapsed += Time.deltaTime;
		float p = Math.Min(elapsed / (float)args["time"], 1);
		Value = new Vector3(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p);
		if (p < 1) {
			return;
		}
		if (args["loopType"] is LoopType.pingPong) {
			(from, to) = (to, from);
			elapsed = 0;
		} else {
			Kill(this);
		}
		if (args["oncomplete"] is string message) {
			((GameObject)args["oncompletetarget"]).SendMessage(message, args["oncompleteparams"]);
		}
	}
}
