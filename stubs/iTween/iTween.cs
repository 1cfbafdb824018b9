// Stand-in for iTween: Hash builds the argument table; ScaleTo moves a GameObject's localScale to
// "scale" over "time" seconds (default 1) after "delay" seconds (default 0), linearly ("easetype" is
// ignored), back and forth for ever with "looptype" "pingPong"; Stop ends the object's tweens. Each tween
// is a hidden iTweenScale on the object, run by the frames in scaled time. A ScaleTo without a delay
// replaces the object's running tweens; one with a delay runs after them. Not iTween's code; written from the callers.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		if (target == null || !(args["scale"] is Vector3)) return;
		float delay = Number(args["delay"], 0f);
		if (delay <= 0f) Stop(target);
		iTweenScale tween = target.AddComponent<iTweenScale>();
		tween.to = (Vector3)args["scale"];
		tween.time = Number(args["time"], 1f);
		tween.delay = delay;
		object loop = args["looptype"];
		tween.pingPong = loop != null && string.Equals(loop.ToString(), "pingPong", StringComparison.OrdinalIgnoreCase);
	}

	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTweenScale tween in target.GetComponents<iTweenScale>()) tween.End();
	}

	static float Number(object value, float fallback)
	{
		return value == null ? fallback : Convert.ToSingle(value);
	}
}
