// Stand-in for AnimatedUVs (the Unify wiki script, with the game's resetLastOffsetState): it scrolls a
// texture offset at uvAnimationRate units a second while enabled; the offset is kept, not drawn.
using UnityEngine;

public class AnimatedUVs : MonoBehaviour
{
	public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);

	private Vector2 uvOffset = Vector2.zero;

	void LateUpdate()
	{
		uvOffset += uvAnimationRate * Time.deltaTime;
	}

	/// <summary>
	/// The scroll starts again from no offset.
	/// </summary>
	public void resetLastOffsetState()
	{
		uvOffset = Vector2.zero;
	}
}
