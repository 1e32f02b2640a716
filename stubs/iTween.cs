// Replacement for the iTween plug-in: MoveFrom, linear, as the panels call it.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float time, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Puts the target at the given "x", "y" or "z" and moves it back to where it was over "time" seconds;
	/// a tween cut short still ends where it was going.</summary>
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		if (tween.elapsed >= tween.time) tween.to = target.transform.position;
		tween.from = new Vector3(Get(args, "x", tween.to.x), Get(args, "y", tween.to.y), Get(args, "z", tween.to.z));
		tween.time = Get(args, "time", 1);
		tween.elapsed = 0;
		target.transform.position = tween.from;
	}

	static float Get(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

	void Update()
	{
		if (elapsed >= time) return;
		elapsed += Time.deltaTime;
		transform.position = from + (to - from) * Math.Min(elapsed / time, 1);
	}
}
