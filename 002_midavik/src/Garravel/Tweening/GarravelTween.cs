using UnityEngine;

namespace Garravel.Tweening
{
	/// <summary>
	/// Base of the Garravel tweens: runs from 0 to 1 over duration seconds while enabled, hands
	/// each step to OnUpdate, and disables itself at the end.
	/// </summary>
	public abstract class GarravelTween : MonoBehaviour
	{
		public float duration = 1f;

		private float _elapsed;

		protected void Restart()
		{
			_elapsed = 0f;
			enabled = true;
		}

		protected virtual void Update()
		{
			_elapsed += Time.deltaTime;
			float factor = duration > 0f ? Mathf.Clamp01(_elapsed / duration) : 1f;
			OnUpdate(factor);
			if (factor >= 1f)
			{
				enabled = false;
			}
		}

		protected abstract void OnUpdate(float factor);
	}
}
