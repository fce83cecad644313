// Stand-in for NGUI 3.x (Tasharen Entertainment): UIScrollView, a panel the player drags to
// scroll. The content scrolls by moving the panel; ResetPosition brings it back to where it
// started. Written from the game's calls; not the NGUI source.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	bool mStarted;
	Vector3 mStartPosition;

	void Awake ()
	{
		RememberStart();
	}

	/// <summary>Scrolls back to the start of the content.</summary>
	public void ResetPosition ()
	{
		RememberStart();
		transform.localPosition = mStartPosition;
	}

	/// <summary>Scrolls the content by the given offset.</summary>
	public void MoveRelative (Vector3 relative)
	{
		RememberStart();
		transform.localPosition += relative;
	}

	void RememberStart ()
	{
		if (mStarted) return;
		mStarted = true;
		mStartPosition = transform.localPosition;
	}
}
