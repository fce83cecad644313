/*
 * Over one second of linear easing, grows its object to 4.5 times its current scale while fading
 * alpha to zero, then destroys the object from the fade's completion callback.
 */
using UnityEngine;

public class RunTargetMarkertweenAnimation : MonoBehaviour {

    void Start()
    {
        iTween.ScaleTo(gameObject, iTween.Hash(
             "time", 1.0f,
             "easetype", iTween.EaseType.linear,
             "scale", transform.localScale * 4.5f
            ));

        iTween.FadeTo(gameObject, iTween.Hash("time", 1.0f,
                      "easetype", iTween.EaseType.linear,
                     "alpha", 0f,
                     "oncomplete", "onCompleteTweenAnimation"));
    }

    public void onCompleteTweenAnimation()
    {
        Object.Destroy(this.gameObject);
    }
}
