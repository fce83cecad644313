/*
 * Moves a UISprite's fill from one fraction to another over a fixed fade time, one step per
 * AnimateChange call; StartChangeAnimation arms an AnimationProgress and StopChangeAnimation
 * leaves the bar where it is.
 */
using UnityEngine;
using static GamePlay;

public static class HealthBarUtils
{
    /*
     * Animation progress for a single meter or value.
     */
    public class AnimationProgress
    {
        public bool animate;

        public float delayTime;
        public float animationTime;

        public float initialValue;
        public float targetValue;

        public float totalTime
        {
            get
            {
                return delayTime + animationTime;
            }
        }
    }

    public static void StartChangeAnimation(AnimationProgress progress, float initialValue, float targetValue)
    {
        // The delay is reset only when idle, so restarting a running animation keeps any pending
        // delay but restarts the full fade time.
        if (progress.animate == false)
        {
            progress.delayTime = 0f;
        }
        progress.animate = true;

        progress.initialValue = Mathf.Clamp01(initialValue);
        progress.targetValue = Mathf.Clamp01(targetValue);

        progress.animationTime = GamePlay.Score.UI_DAMAGE_BAR_FADE;
    }

    public static void StopChangeAnimation(AnimationProgress progress)
    {
        progress.animate = false;
    }

    public static void AnimateChange(AnimationProgress progress, UISprite bar)
    {
        if (progress.animate)
        {
            if (progress.delayTime <= 0f)
            {
                progress.animationTime -= Time.smoothDeltaTime;
                if (progress.animationTime > 0f)
                {
                    // tmpFactor falls from 1 to 0, so with a 0.5 s fade and 0.2 s left it is 0.4
                    // and the fill is 0.4 × initial + 0.6 × target.
                    float tmpFactor = progress.animationTime / GamePlay.Score.UI_DAMAGE_BAR_FADE;
                    bar.fillAmount = progress.initialValue * tmpFactor + progress.targetValue * (1f - tmpFactor);
                }
                else
                {
                    // Ends exactly on the target even when the countdown overshoots zero.
                    bar.fillAmount = progress.targetValue;
                    progress.animate = false;
                }
            }
            else
            {
                progress.delayTime -= Time.smoothDeltaTime;
            }
        }
    }
}
