// Stand-in for NGUI 3.x (Tasharen Entertainment): SpringPosition, which springs the object's
// position to a target and calls onFinished once it is there. Written from the game's calls; not
// the NGUI source.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	/// <summary>The spring whose onFinished is running, else null.</summary>
	static public SpringPosition current;

	public delegate void OnFinished ();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace = false;
	public bool ignoreTimeScale = false;
	public OnFinished onFinished;

	float mThreshold = 0f;

	/// <summary>
	/// Moves a share of the remaining way each frame (by strength and frame time); once within a
	/// tiny fraction of the starting distance it snaps onto the target, calls onFinished and
	/// switches itself off.
	/// </summary>
	void Update ()
	{
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		Transform t = transform;

		if (worldSpace)
		{
			if (mThreshold == 0f) mThreshold = (target - t.position).sqrMagnitude * 0.001f;
			t.position = NGUIMath.SpringLerp(t.position, target, strength, delta);
			if (mThreshold >= (target - t.position).sqrMagnitude)
			{
				t.position = target;
				NotifyListeners();
				enabled = false;
			}
		}
		else
		{
			if (mThreshold == 0f) mThreshold = (target - t.localPosition).sqrMagnitude * 0.00001f;
			t.localPosition = NGUIMath.SpringLerp(t.localPosition, target, strength, delta);
			if (mThreshold >= (target - t.localPosition).sqrMagnitude)
			{
				t.localPosition = target;
				NotifyListeners();
				enabled = false;
			}
		}
	}

	void NotifyListeners ()
	{
		current = this;
		if (onFinished != null) onFinished();
		current = null;
	}

	/// <summary>The object's spring (added if it has none) aimed at the local position `pos`.</summary>
	static public SpringPosition Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;

		if (!sp.enabled)
		{
			sp.mThreshold = 0f;
			sp.enabled = true;
		}
		return sp;
	}
}
