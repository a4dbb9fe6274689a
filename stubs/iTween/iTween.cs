// Stand-in for iTween, the tweening library: Hash, ScaleTo and MoveBy. As in iTween, each tween
// is a component on its target that advances with the frame loop and removes itself when done.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static readonly List<iTween> running = new List<iTween> ();

	bool scale, started;
	Hashtable args;
	float time = 1, delay, elapsed, done;
	Vector3 from, to;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	// Keys "x", "y", "z" (the local scale; a missing axis keeps its value), "time", "delay".
	// Replaces a ScaleTo still running on the target.
	public static void ScaleTo (GameObject target, Hashtable args)
	{
		foreach (iTween t in running.FindAll (t => t.scale && t.gameObject == target))
			t.stop ();
		add (target, args, true);
	}

	// Moves the local position by "x", "y", "z" over "time" after "delay".
	public static void MoveBy (GameObject target, Hashtable args)
	{
		add (target, args, false);
	}

	static void add (GameObject target, Hashtable args, bool scale)
	{
		iTween t = target.AddComponent<iTween> ();
		t.scale = scale;
		t.args = args;
		t.time = get (args, "time", 1);
		t.delay = get (args, "delay", 0);
		running.Add (t);
	}

	static float get (Hashtable args, string key, float value)
	{
		return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : value;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		if (!started) {
			started = true;
			from = scale ? transform.localScale : Vector3.zero;
			to = new Vector3 (get (args, "x", from.x), get (args, "y", from.y), get (args, "z", from.z));
		}
		float k = time > 0 ? Mathf.Clamp01 ((elapsed - delay) / time) : 1;
		if (scale)
			transform.localScale = Vector3.Lerp (from, to, k);
		else
			transform.localPosition = transform.localPosition + to * (k - done);
		done = k;
		if (k >= 1)
			stop ();
	}

	void stop ()
	{
		enabled = false;
		running.Remove (this);
		Destroy (this);
	}

	void OnDestroy ()
	{
		running.Remove (this);
	}
}
