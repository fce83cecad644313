using UnityEngine;

namespace Garravel.Tweening
{
	/// <summary>
	/// Counts a label's number from the value it shows to a new value; the label shows whole
	/// numbers.
	/// </summary>
	public class TweenNumbers : GarravelTween
	{
		private UILabel _label;
		private float _from;
		private float _to;

		public static TweenNumbers Begin(UILabel label, float value, float duration)
		{
			TweenNumbers tween = label.GetComponent<TweenNumbers>();
			if (tween == null)
			{
				tween = label.gameObject.AddComponent<TweenNumbers>();
			}

			float shown;
			tween._label = label;
			tween._from = float.TryParse(label.text, out shown) ? shown : 0f;
			tween._to = value;
			tween.duration = duration;
			tween.Restart();
			return tween;
		}

		protected override void OnUpdate(float factor)
		{
			_label.text = Mathf.RoundToInt(Mathf.Lerp(_from, _to, factor)).ToString();
		}
	}
}
