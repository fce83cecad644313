using UnityEngine;

namespace Garravel.NGUI
{
	/// <summary>
	/// A button with several looks (e.g. off and on): StateSetIndex picks the sprite of the target
	/// from stateSprites. isEnabled turns the button's collider, and with it its taps, on and off.
	/// </summary>
	public class UIButtonMultiState : MonoBehaviour
	{
		public UISprite target;
		public string[] stateSprites;

		private int _stateSetIndex;

		public int StateSetIndex
		{
			get { return _stateSetIndex; }
			set
			{
				_stateSetIndex = value;
				if (target != null && stateSprites != null && value >= 0 && value < stateSprites.Length)
				{
					target.spriteName = stateSprites[value];
				}
			}
		}

		public bool isEnabled
		{
			get
			{
				Collider c = GetComponent<Collider>();
				return c == null || c.enabled;
			}
			set
			{
				Collider c = GetComponent<Collider>();
				if (c != null)
				{
					c.enabled = value;
				}
			}
		}

		/// <summary>
		/// The message form of isEnabled (FailureAndReviveController sends it to its revive button).
		/// </summary>
		public void SetIsEnabled(bool value)
		{
			isEnabled = value;
		}

		/// <summary>
		/// For the start's printed tree: the state set shown, and "disabled" when taps are off.
		/// </summary>
		public override string DescribeForHost()
		{
			return "state " + _stateSetIndex + (isEnabled ? "" : " disabled");
		}
	}
}
