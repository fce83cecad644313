/*
 * Holds one star's fill bars, icon, threshold label, unlock animation and sound for ScoreStarsBar.
 */
using UnityEngine;

public class ScoreSingleStar : MonoBehaviour
{
	public Animation starUnlockAnimation;
	public UISprite fillBar;
	public UISprite fillBarActive;
	public UISprite star;
	public UILabel valueLabel;
	public AudioClip achivedAudioClip;
}
