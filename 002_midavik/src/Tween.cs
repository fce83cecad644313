/*
 * Animates a GameObject through static entry points that add a UnityTween component carrying one
 * position, rotation or alpha tween entry. Each TweenCall first prunes older UnityTween components
 * and then dispatches on opt. An unrecognised opt only prunes and adds nothing.
 */
using UnityEngine;

public class Tween : MonoBehaviour
{
    public const string TWEEN_OPTION_POSITION = "position";
    public const string TWEEN_OPTION_ROTATION = "rotation";

    public static void TweenCall(GameObject obj, string opt, Vector3 value, float duration, float delay, Ease ease_opt)
    {
        RemoveFromGameObject(obj);
        switch (opt)
        {
            case TWEEN_OPTION_POSITION:
                TranslatePosition(obj, opt, value, duration, delay, ease_opt);
                break;
            case TWEEN_OPTION_ROTATION:
                TranslateRotation(obj, opt, value, duration, delay, ease_opt);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// This float overload serves alpha, and opt must be exactly "alpha".
    /// </summary>
    public static void TweenCall(GameObject obj, string opt, float value, float duration, float delay, Ease ease_opt)
    {
        RemoveFromGameObject(obj);
        switch(opt)
        {
            case "alpha":
                TranslateAlpha(obj, opt, value, duration, delay, ease_opt);
                break;
            default:
                break;
        }
    }

    private static void RemoveFromGameObject(GameObject obj)
    {
        // Pruning starts only when more than two UnityTween components exist, and the last one is
        // never checked. With four components, for example, indices 0 to 2 are inspected.
        if (obj.GetComponents<UnityTween>().Length > 2)
        {
            for (int i = 0; i < obj.GetComponents<UnityTween>().Length - 1; i++)
            {
                // Components with any rotation or position entries are destroyed, while alpha-only
                // ones stay. Destroy takes effect later rather than during the call, so repeated
                // GetComponents calls keep returning the same length throughout the loop.
                if(obj.GetComponents<UnityTween>()[i].rotations.Length > 0)
                {
                    Destroy(obj.GetComponents<UnityTween>()[i]);
                }
                if (obj.GetComponents<UnityTween>()[i].positions.Length > 0)
                {
                    Destroy(obj.GetComponents<UnityTween>()[i]);
                }
            }
        }
    }

    private static void TranslateRotation(GameObject obj, string opt, Vector3 value, float duration, float delay, Ease ease_opt)
    {
        // Each call adds a new component, so tweens build up on the object until pruning removes
        // them.
        UnityTween component = obj.AddComponent<UnityTween>();
        component.rotations = new TweenRotationObject[1];
        // The entry is built in a one-element array, and that element is stored into rotations,
        // leaving the component with exactly one rotation entry.
        TweenRotationObject[] tweenRotationObjectArray = new TweenRotationObject[] { new TweenRotationObject() };
        tweenRotationObjectArray[0].delay = delay;
        tweenRotationObjectArray[0].totalTime = duration;
        tweenRotationObjectArray[0].ease = ease_opt;
        tweenRotationObjectArray[0].tweenValue = value;
        component.rotations[0] = tweenRotationObjectArray[0];
    }

    private static void TranslatePosition(GameObject obj, string opt, Vector3 value, float duration, float delay, Ease ease_opt)
    {
        // Mirrors TranslateRotation, filling the positions array.
        UnityTween component = obj.AddComponent<UnityTween>();
        component.positions = new TweenPositionObject[1];
        TweenPositionObject[] tweenPositionObjectArray = new TweenPositionObject[] { new TweenPositionObject() };
        tweenPositionObjectArray[0].delay = delay;
        tweenPositionObjectArray[0].totalTime = duration;
        tweenPositionObjectArray[0].ease = ease_opt;
        tweenPositionObjectArray[0].tweenValue = value;
        component.positions[0] = tweenPositionObjectArray[0];
    }

    private static void TranslateAlpha(GameObject obj, string opt, float value, float duration, float delay, Ease ease_opt)
    {
        // Mirrors TranslateRotation, filling the alphas array with a float target value.
        UnityTween component = obj.AddComponent<UnityTween>();
        component.alphas = new TweenAlphaObject[1];
        TweenAlphaObject[] tweenAlphaObjectArray = new TweenAlphaObject[] { new TweenAlphaObject() };
        tweenAlphaObjectArray[0].delay = delay;
        tweenAlphaObjectArray[0].totalTime = duration;
        tweenAlphaObjectArray[0].ease = ease_opt;
        tweenAlphaObjectArray[0].tweenValue = value;
        component.alphas[0] = tweenAlphaObjectArray[0];
    }
}
