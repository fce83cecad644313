using UnityEngine;

namespace Garravel
{
	/// <summary>
	/// Reads the touches once a frame (in LateUpdate) and hands each change to the On* methods,
	/// with its screen position and finger id.
	/// </summary>
	public class InputBehaviour : MonoBehaviour
	{
		protected virtual void LateUpdate()
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch lTouch = Input.GetTouch(i);
				switch (lTouch.phase)
				{
					case TouchPhase.Began:
						OnTouchBegin(lTouch.position, lTouch.fingerId);
						break;
					case TouchPhase.Moved:
						OnTouchMove(lTouch.position, lTouch.fingerId);
						break;
					case TouchPhase.Ended:
						OnTouchEnd(lTouch.position, lTouch.fingerId);
						break;
					case TouchPhase.Canceled:
						OnTouchCancel(lTouch.position, lTouch.fingerId);
						break;
				}
			}
		}

		protected virtual void OnTouchBegin(Vector2 position, int fingerId)
		{
		}

		protected virtual void OnTouchMove(Vector2 position, int fingerId)
		{
		}

		protected virtual void OnTouchEnd(Vector2 position, int fingerId)
		{
		}

		protected virtual void OnTouchCancel(Vector2 position, int fingerId)
		{
		}
	}
}
