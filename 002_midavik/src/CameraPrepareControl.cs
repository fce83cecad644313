using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The camera fly-over at the start of a level. Its data is { path, seconds }: the path a list
/// "x,z,x,z,…" of the cells to pass, the seconds the flight takes. Without data there is no
/// flight. When the flight is over (or there is none) the level's briefing starts.
/// </summary>
public class CameraPrepareControl : MonoBehaviour
{
    public const float DEFAULT_FLIGHT_SECONDS = 4f;

    public void startCameraPrepare(string[] pCameraMovementData)
    {
        if (pCameraMovementData == null || pCameraMovementData.Length == 0 || string.IsNullOrEmpty(pCameraMovementData[0]))
        {
            TriggerController.getInstance().startBriefing();
            return;
        }

        string[] lValues = pCameraMovementData[0].Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        List<Vector3> lPath = new List<Vector3>();
        for (int i = 0; i + 1 < lValues.Length; i += 2)
        {
            float lX, lZ;
            if (!float.TryParse(lValues[i], out lX) || !float.TryParse(lValues[i + 1], out lZ))
                break;

            lPath.Add(new Vector3(lX, 0f, lZ) + GameGlobalVariables.CameraValues.DISTANCE);
        }

        if (lPath.Count == 0)
        {
            TriggerController.getInstance().startBriefing();
            return;
        }

        Transform lCameraRoot = CameraSelection.getMainCameraRoot();
        lPath.Add(lCameraRoot.position);

        float lSeconds;
        if (pCameraMovementData.Length < 2 || !float.TryParse(pCameraMovementData[1], out lSeconds))
            lSeconds = DEFAULT_FLIGHT_SECONDS;

        CameraMovement lCameraMovement = lCameraRoot.GetComponent<CameraMovement>();
        if (lCameraMovement != null)
            lCameraMovement.enabled = false;

        CameraPrepare lCameraPrepare = lCameraRoot.gameObject.AddComponent<CameraPrepare>();
        lCameraPrepare.addEventListener(CameraPrepare.COMPLETE_EVENT, onCameraPrepareComplete);
        lCameraPrepare.cameraPlay(Main.GetPlayer(), lPath.ToArray(), lSeconds);
    }

    private void onCameraPrepareComplete(CustomEvent e)
    {
        Transform lCameraRoot = CameraSelection.getMainCameraRoot();
        CameraMovement lCameraMovement = lCameraRoot != null ? lCameraRoot.GetComponent<CameraMovement>() : null;
        if (lCameraMovement != null)
            lCameraMovement.enabled = true;

        TriggerController.getInstance().startBriefing();
    }
}
