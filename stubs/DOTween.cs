// Stand-in for DOTween (DG.Tweening): float tweens that Host steps each frame by scaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public enum LogBehaviour { ErrorsOnly }

	public enum Ease { InOutBounce, InOutBack }

	public static class DOTween
	{
		internal static List<Tweener> tweens = new List<Tweener>();

		public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
		{
		}

		/// <summary>Moves the value from where the getter finds it to endValue over duration seconds.</summary>
		public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			Tweener tweener = new Tweener { setter = setter, start = getter(), end = endValue, duration = duration };
			tweens.Add(tweener);
			return tweener;
		}

		internal static void Step()
		{
			foreach (Tweener tweener in tweens.ToList())
				if (tweener.Step(Time.deltaTime))
					tweens.Remove(tweener);
		}
	}

	public class Tweener
	{
		internal Action<float> setter;
		internal float start, end, duration;
		float elapsed;
		Ease ease;
		Action onUpdate, onComplete;

		public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
		public Tweener OnUpdate(Action action) { onUpdate = action; return this; }
		public Tweener OnComplete(Action action) { onComplete = action; return this; }

		/// <summary>Sets the eased value, then OnUpdate; at the end OnComplete. True when done.</summary>
		internal bool Step(float seconds)
		{
			elapsed += seconds;
			float t = Math.Min(elapsed / duration, 1);
			setter(start + (end - start) * (ease == Ease.InOutBack ? InOutBack(t) : InOutBounce(t)));
			onUpdate?.Invoke();
			if (t < 1) return false;
			onComplete?.Invoke();
			return true;
		}

		static float InOutBack(float t)
		{
			const float s = 1.70158f * 1.525f;
			t *= 2;
			if (t < 1) return 0.5f * t * t * ((s + 1) * t - s);
			t -= 2;
			return 0.5f * (t * t * ((s + 1) * t + s) + 2);
		}

		static float InOutBounce(float t)
		{
			return t < 0.5f ? (1 - OutBounce(1 - 2 * t)) / 2 : (1 + OutBounce(2 * t - 1)) / 2;
		}

		static float OutBounce(float t)
		{
			if (t < 1 / 2.75f) return 7.5625f * t * t;
			if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
	}
}
