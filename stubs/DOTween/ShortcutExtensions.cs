// Stand-in for DOTween's shortcut extension methods (DG.Tweening.ShortcutExtensions).
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		// Turns each axis the short way round, like DOTween's RotateMode.Fast.
		public static Tweener DOLocalRotate (this Transform target, Vector3 endValue, float duration)
		{
			// Each tween changes in a straight line with progress k from 0 to 1. DOTween's default
			// ease is OutQuad, but any ease set here is ignored.
			return DOTweenComponent.add (target, duration, () => {
				Vector3 from = target.localEulerAngles;
				Vector3 by = new Vector3 (shortAngle (from.x, endValue.x), shortAngle (from.y, endValue.y), shortAngle (from.z, endValue.z));
				return k => target.localRotation = Quaternion.Euler (k >= 1 ? endValue : from + by * k);
			});
		}

		public static Tweener DOLocalMoveX (this Transform target, float endValue, float duration)
		{
			return DOTweenComponent.add (target, duration, () => {
				float from = target.localPosition.x;
				return k => {
					Vector3 p = target.localPosition;
					p.x = Mathf.Lerp (from, endValue, k);
					target.localPosition = p;
				};
			});
		}

		public static Tweener DOLocalMoveY (this Transform target, float endValue, float duration)
		{
			return DOTweenComponent.add (target, duration, () => {
				float from = target.localPosition.y;
				return k => {
					Vector3 p = target.localPosition;
					p.y = Mathf.Lerp (from, endValue, k);
					target.localPosition = p;
				};
			});
		}

		public static Tweener DOColor (this Material target, Color endValue, float duration)
		{
			return DOTweenComponent.add (target, duration, () => {
				Color from = target.color;
				return k => target.color = new Color (Mathf.Lerp (from.r, endValue.r, k), Mathf.Lerp (from.g, endValue.g, k),
					Mathf.Lerp (from.b, endValue.b, k), Mathf.Lerp (from.a, endValue.a, k));
			});
		}

		// Removes the target's tweens; complete sets their end values first.
		public static int DOKill (this Component target, bool complete = false)
		{
			return DOTweenComponent.kill (target, complete);
		}

		public static int DOKill (this Material target, bool complete = false)
		{
			return DOTweenComponent.kill (target, complete);
		}

		static float shortAngle (float from, float to)
		{
			float d = (to - from) % 360;
			if (d > 180)
				d -= 360;
			if (d < -180)
				d += 360;
			return d;
		}
	}
}
