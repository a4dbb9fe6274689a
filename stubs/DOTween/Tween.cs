// Stand-in for DOTween (DG.Tweening), the tweening library: the tweens, their settings and the
// hidden runner that advances them with the frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum LoopType { Restart, Yoyo }

	// Every tween here runs linearly, whatever ease is set.
	public enum Ease { Unset, Linear }

	public class Tween
	{
		internal UnityEngine.Object target;
		internal float duration, delay, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		// Captures the start value when the delay ends and returns the setter for progress 0..1.
		internal Func<Action<float>> begin;
		Action<float> set;

		// Advances by dt; returns false when the tween is done.
		internal bool step (float dt)
		{
			elapsed += dt;
			if (elapsed < delay)
				return true;
			if (set == null)
				set = begin ();
			float t = elapsed - delay;
			int done = duration > 0 ? Mathf.FloorToInt (t / duration) : int.MaxValue;
			if ((loops >= 0 || duration <= 0) && done >= Mathf.Max (loops, 1)) {
				complete ();
				return false;
			}
			float k = (t - done * duration) / duration;
			set (loopType == LoopType.Yoyo && done % 2 == 1 ? 1 - k : k);
			return true;
		}

		// Sets the end value of the last loop.
		internal void complete ()
		{
			if (set == null)
				set = begin ();
			set (loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0 ? 0 : 1);
		}
	}

	public class Tweener : Tween
	{
	}

	public static class TweenSettingsExtensions
	{
		// loops -1 repeats forever.
		public static T SetLoops<T> (this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetEase<T> (this T t, Ease ease) where T : Tween
		{
			return t;
		}

		public static T SetDelay<T> (this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}
	}

	// The hidden runner: steps every tween by Time.deltaTime, dropping those done or whose
	// target was destroyed.
	class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent instance;
		static readonly List<Tween> tweens = new List<Tween> ();

		internal static Tweener add (UnityEngine.Object target, float duration, Func<Action<float>> begin)
		{
			if (instance == null) {
				GameObject go = new GameObject ("[DOTween]");
				DontDestroyOnLoad (go);
				instance = go.AddComponent<DOTweenComponent> ();
			}
			Tweener t = new Tweener { target = target, duration = duration, begin = begin };
			tweens.Add (t);
			return t;
		}

		internal static int kill (UnityEngine.Object target, bool complete)
		{
			List<Tween> killed = tweens.FindAll (t => ReferenceEquals (t.target, target));
			foreach (Tween t in killed) {
				tweens.Remove (t);
				if (complete && target != null)
					t.complete ();
			}
			return killed.Count;
		}

		void Update ()
		{
			foreach (Tween t in tweens.ToArray ()) {
				if (!tweens.Contains (t))
					continue;
				if (t.target == null || !t.step (Time.deltaTime))
					tweens.Remove (t);
			}
		}
	}
}
