// Replacement of iTween (outside code), written from this game's calls: a component on the target
// that eases a value each frame and removes itself when done. Keys are case-insensitive.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutSine, easeOutSine }

	float time, elapsed;
	EaseType? ease;
	Action<float> step;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	// Puts the object at the given coordinates and moves it back to where it was.
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
		Transform t = target.transform;
		Vector3 end = local ? t.localPosition : t.position, start = end;
		if (args.ContainsKey("x")) start.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) start.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) start.z = Convert.ToSingle(args["z"]);
		Action<float> put = v => {
			Vector3 p = v < 1 ? start + (end - start) * v : end;
			if (local) t.localPosition = p; else t.position = p;
		};
		put(0);
		run(target, args, put);
	}

	// Sends the eased value from "from" to "to" to the "onupdate" method each frame.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
		run(target, args, v => target.SendMessage((string)args["onupdate"], v < 1 ? from + (to - from) * v : to));
	}

	// The scale jumps by the amount and swings back to where it was.
	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Vector3 scale = target.transform.localScale;
		run(target, Hash("time", time), v => target.transform.localScale = scale + amount * ((1 - v) * Mathf.Cos(v * 3 * Mathf.PI)));
	}

	static void run(GameObject target, Hashtable args, Action<float> step)
	{
		var tween = target.AddComponent<iTween>();
		tween.time = Convert.ToSingle(args["time"]);
		tween.ease = args["easetype"] as EaseType?;
		tween.step = step;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Math.Min(elapsed / time, 1f);
		step(t >= 1 || ease == null ? t : ease == EaseType.easeOutSine ? Mathf.Sin(t * Mathf.PI / 2) : (1 - Mathf.Cos(t * Mathf.PI)) / 2);
		if (t >= 1) Destroy(this);
	}
}
