// Stand-in for DOTween (DG.Tweening): moves of a transform's local x or y over a duration,
// stepped by EngineLoop each frame on scaled time, or on unscaled time after SetUpdate (true).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease
	{
		Linear,
		OutQuad
	}

	public delegate void TweenCallback ();

	public class Tweener
	{
		internal Transform target;
		internal int axis;
		internal float from, to, duration, elapsed;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal bool unscaled;

		public Tweener SetEase (Ease ease)
		{
			this.ease = ease;
			return this;
		}

		public Tweener OnComplete (TweenCallback action)
		{
			onComplete = action;
			return this;
		}

		public Tweener SetUpdate (bool isIndependentUpdate)
		{
			unscaled = isIndependentUpdate;
			return this;
		}
	}

	public static class DOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener> ();

		internal static Tweener Add (Transform target, int axis, float to, float duration)
		{
			Tweener tween = new Tweener { target = target, axis = axis, from = target.localPosition [axis], to = to, duration = duration };
			tweens.Add (tween);
			return tween;
		}

		internal static int Kill (Transform target) => tweens.RemoveAll (t => t.target == target);

		internal static void Step ()
		{
			foreach (Tweener tween in tweens.ToList ()) {
				if (!tweens.Contains (tween)) {
					continue;
				}
				if (tween.target == null) {
					tweens.Remove (tween);
					continue;
				}
				tween.elapsed += tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
				float k = tween.duration > 0 ? Mathf.Clamp01 (tween.elapsed / tween.duration) : 1;
				float eased = tween.ease == Ease.Linear ? k : k * (2 - k);
				Vector3 position = tween.target.localPosition;
				position [tween.axis] = tween.from + (tween.to - tween.from) * eased;
				tween.target.localPosition = position;
				if (k >= 1) {
					tweens.Remove (tween);
					tween.onComplete?.Invoke ();
				}
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMoveX (this Transform target, float endValue, float duration) => DOTween.Add (target, 0, endValue, duration);

		public static Tweener DOLocalMoveY (this Transform target, float endValue, float duration) => DOTween.Add (target, 1, endValue, duration);

		public static int DOKill (this Transform target, bool complete = false) => DOTween.Kill (target);
	}
}
