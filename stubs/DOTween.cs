// Stand-in for the DOTween tweening library (DG.Tweening): tweens advanced by the stand-in engine's
// frame loop, eased linearly.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum Ease { Linear }

	public delegate void TweenCallback ();

	public class Tweener
	{
		internal static readonly List<Tweener> active = new List<Tweener> ();

		private readonly Func<float> getter;
		private readonly Action<float> setter;
		private readonly float endValue;
		private readonly float duration;
		private float startValue;
		private float delay;
		private float elapsed;
		private bool started;
		private TweenCallback onComplete;

		internal Tweener (Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration;
			active.Add (this);
		}

		internal static void StepAll (float deltaTime)
		{
			foreach (Tweener tween in active.ToArray ()) {
				tween.Step (deltaTime);
			}
		}

		/// <summary>
		/// Takes the start value when the delay has passed, then moves toward the end value.
		/// </summary>
		private void Step (float deltaTime)
		{
			elapsed += deltaTime;
			if (elapsed < delay) {
				return;
			}
			if (!started) {
				started = true;
				startValue = getter ();
			}
			float t = duration > 0 ? Math.Min (1, (elapsed - delay) / duration) : 1;
			setter (startValue + (endValue - startValue) * t);
			if (t >= 1) {
				active.Remove (this);
				if (onComplete != null) {
					onComplete ();
				}
			}
		}

		public Tweener SetDelay (float delay)
		{
			this.delay = delay;
			return this;
		}

		/// <summary>
		/// This stub ignores the ease, so every tween moves linearly, unlike DOTween, where SetEase
		/// changes the curve and the default ease is not linear.
		/// </summary>
		public Tweener SetEase (Ease ease)
		{
			return this;
		}

		public Tweener OnComplete (TweenCallback action)
		{
			onComplete = action;
			return this;
		}

		public void Kill (bool complete = false)
		{
			if (complete && active.Contains (this)) {
				setter (endValue);
				if (onComplete != null) {
					onComplete ();
				}
			}
			active.Remove (this);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOFade (this Image image, float endValue, float duration)
		{
			return new Tweener (() => image.color.a, a => image.color = new Color (image.color.r, image.color.g, image.color.b, a), endValue, duration);
		}

		public static Tweener DOAnchorPosX (this RectTransform target, float endValue, float duration)
		{
			return new Tweener (() => target.anchoredPosition.x, x => target.anchoredPosition = new Vector2 (x, target.anchoredPosition.y), endValue, duration);
		}
	}
}
