// Stand-in for the tween library: every tween sets its end value at once; Append, Join and Kill on
// a Sequence do nothing more.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public class Tween
	{
		public void Kill(bool complete = false) { }
	}

	public class Sequence : Tween
	{
		public Sequence Append(Tween t) { return this; }
		public Sequence Join(Tween t) { return this; }
	}

	public static class DOTween
	{
		public static Sequence Sequence() { return new Sequence(); }
	}

	public static class ShortcutExtensions
	{
		/// <summary>
		/// DOTween animates from the current value over duration seconds; this stub ignores
		/// duration.
		/// </summary>
		public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration) { target.localPosition = endValue; return new Tween(); }
		public static Tween DOLocalMoveY(this Transform target, float endValue, float duration) { Vector3 p = target.localPosition; p.y = endValue; target.localPosition = p; return new Tween(); }
		public static Tween DOScale(this Transform target, Vector3 endValue, float duration) { target.localScale = endValue; return new Tween(); }
		public static Tween DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) { target.anchoredPosition = endValue; return new Tween(); }
		public static Tween DOColor(this Graphic target, Color endValue, float duration) { target.color = endValue; return new Tween(); }
	}
}
