using UnityEngine;

namespace Garravel.Tweening
{
    /// <summary>
    /// A bunch of Help Methods to take some stress from your code :)
    /// </summary>
    public static class TweenUtils
    {
        /// <summary>
        /// Disables every UITweener and GarravelTween on this object only; children are not
        /// touched, and registered onFinished delegates stay in place.
        /// </summary>
        public static void StopAllUITweens(this GameObject go)
        {
            UITweener[] tweeners = go.GetComponents<UITweener>();
            for (int i = 0, count = tweeners.Length; i < count; i++) tweeners[i].enabled = false;

            GarravelTween[] coTweeners = go.GetComponents<GarravelTween>();
            for (int i = 0, count = coTweeners.Length; i < count; i++) coTweeners[i].enabled = false;
        }

        /// <summary>
        /// Same as the plain overload, but also clears each UITweener's onFinished list;
        /// GarravelTween callbacks are left as they are, and the flag's value is never read.
        /// </summary>
        public static void StopAllUITweens(this GameObject go, bool removeAllEventDelegates)
        {
            UITweener[] tweeners = go.GetComponents<UITweener>();
            for (int i = 0, count = tweeners.Length; i < count; i++)
            {
                UITweener t = tweeners[i];
                t.enabled = false;
                t.onFinished.Clear();
            }

            GarravelTween[] coTweeners = go.GetComponents<GarravelTween>();
            for (int i = 0, count = coTweeners.Length; i < count; i++) coTweeners[i].enabled = false;
        }
    }
}
