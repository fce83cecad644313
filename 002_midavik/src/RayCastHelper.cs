/*
 * Turns the main input pointer's screen position into a physics raycast from a camera and returns
 * the Transform hit, or null. The two main-camera versions cast 50 units. The UI version casts
 * from the UI gameplay camera with its own fixed mask.
 */
using UnityEngine;
public class RayCastHelper
{
    public static Transform getTarget()
    {
        RaycastHit hit;
        Ray ray = CameraSelection.getMainCamera().ScreenPointToRay(GameplayInput.MainInputPointer.currentPosition);
        if (Physics.Raycast(ray, out hit, 50, 243384833))
        {
            // Raycast reports only the nearest hit, so a hit on layer 23, 9 or 0 yields null
            // instead of falling through to objects behind it.
            if (hit.transform.gameObject.layer == 23)
                return null;
            if (hit.transform.gameObject.layer == 9)
                return null;
            if (hit.transform.gameObject.layer == 0)
                return null;

            return hit.transform;
        }
        return null;
    }

    public static Transform getTarget(int pLayer)
    {
        RaycastHit hit;
        Ray ray = CameraSelection.getMainCamera().ScreenPointToRay(GameplayInput.MainInputPointer.currentPosition);
        if (Physics.Raycast(ray, out hit, 50, pLayer))
        {
            return hit.transform;
        }
        return null;
    }

    public static Transform getTargetOnUI()
    {
        return getTargetOnUI(GameplayInput.MainInputPointer.currentPosition);
    }

    public static Transform getTargetOnUI(Vector2 position)
    {
        Camera cam = CameraSelection.getUIGameplayCamera();

        // Returns null when there is no UI gameplay camera.
        if (cam)
        {
            RaycastHit hit;
            Ray ray = cam.ScreenPointToRay(position);
            if (Physics.Raycast(ray, out hit, 50, 8388608))
            {
                return hit.transform;
            }
        }
        return null;
    }
}
