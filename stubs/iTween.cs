// Stand-in for iTween, a tween library that no registry serves. Each call adds an iTween component to its
// target that runs the tween in the player loop. Keys: "x", "y", "z"; "a" or "alpha" (the Renderer's
// material colour); "from", "to", "onupdate" (called by name with each value, the first being "from");
// "time" (1 when missing; 0 applies at once), "delay", "easetype" (easeincubic, else linear), "looptype",
// "islocal". A From call sets the given value at once and tweens back. A tween that begins takes over
// from a running one of the same kind on its object, value tweens aside.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { pingPong }

	string kind;
	Hashtable args;
	bool reverse;
	bool running;
	float delay;
	float time;
	float elapsed;
	Vector3 from;
	Vector3 to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args, false);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scale", args, false);
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Launch(target, "scale", args, true);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, "rotate", args, false);
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, "fade", args, false);
	}

	public static void FadeFrom(GameObject target, Hashtable args)
	{
		Launch(target, "fade", args, true);
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, "value", args, false);
	}

	static void Launch(GameObject target, string kind, Hashtable args, bool reverse)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.reverse = reverse;
		tween.time = tween.Number("time", 1);
		tween.delay = tween.Number("delay", 0);
		if (reverse) {
			tween.to = tween.Current();
			tween.Set(tween.Target(tween.to));
		}
		if (tween.delay <= 0) {
			tween.Begin();
		}
	}

	void Begin()
	{
		running = true;
		foreach (iTween other in gameObject.components.OfType<iTween>().ToArray()) {
			if (other != this && other.kind == kind && other.running && kind != "value") {
				Destroy(other);
			}
		}
		from = Current();
		if (!reverse) {
			to = Target(from);
		}
		if (time > 0) {
			Set(from);
		} else {
			Set(to);
			Destroy(this);
		}
	}

	void Update()
	{
		if (!running) {
			delay -= Time.deltaTime;
			if (delay <= 0) {
				Begin();
			}
			return;
		}
		elapsed += Time.deltaTime;
		float t = Math.Min(elapsed / time, 1);
		Set(Vector3.Lerp(from, to, "easeincubic".Equals(args["easetype"]) ? t * t * t : t));
		if (t < 1) {
			return;
		}
		if (Equals(LoopType.pingPong, args["looptype"])) {
			(from, to) = (to, from);
			elapsed = 0;
		} else {
			Destroy(this);
		}
	}

	float Number(string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	Vector3 Current()
	{
		switch (kind) {
		case "move":
			return transform.position;
		case "scale":
			return transform.localScale;
		case "rotate":
			return Equals(true, args["islocal"]) ? transform.localEulerAngles : transform.eulerAngles;
		case "fade":
			Renderer renderer = GetComponent<Renderer>();
			return new Vector3(renderer ? renderer.material.color.a : 0, 0, 0);
		default:
			return new Vector3(Number("from", 0), 0, 0);
		}
	}

	Vector3 Target(Vector3 current)
	{
		switch (kind) {
		case "fade":
			return new Vector3(Number("alpha", Number("a", 0)), 0, 0);
		case "value":
			return new Vector3(Number("to", 0), 0, 0);
		default:
			return new Vector3(Number("x", current.x), Number("y", current.y), Number("z", current.z));
		}
	}

	void Set(Vector3 value)
	{
		switch (kind) {
		case "move":
			transform.position = value;
			break;
		case "scale":
			transform.localScale = value;
			break;
		case "rotate":
			if (Equals(true, args["islocal"])) {
				transform.localEulerAngles = value;
			} else {
				transform.eulerAngles = value;
			}
			break;
		case "fade":
			Renderer renderer = GetComponent<Renderer>();
			if (renderer) {
				renderer.material.color.a = value.x;
			}
			break;
		default:
			gameObject.SendMessage((string)args["onupdate"], value.x);
			break;
		}
	}
}
