using UnityEngine;

/// <summary>
/// Finds the gameplay cameras: the main camera "_camInternal" under its root "Camera" (the object
/// CameraMovement moves) and the camera of the gameplay UI (the "Camera" holding "Anchor").
/// </summary>
public static class CameraSelection
{
    public const string MAIN_CAMERA_PATH = "Camera/_camInternal";
    public const string UI_GAMEPLAY_CAMERA_ANCHOR_PATH = "Camera/Anchor";

    private static Camera _mainCamera;
    private static Camera _uiGameplayCamera;

    public static Camera getMainCamera()
    {
        if (_mainCamera == null)
        {
            GameObject lCameraObject = GameObject.Find(MAIN_CAMERA_PATH);
            _mainCamera = lCameraObject != null ? lCameraObject.camera : Camera.main;
        }

        return _mainCamera;
    }

    public static Transform getMainCameraRoot()
    {
        Camera lMainCamera = getMainCamera();
        if (lMainCamera == null)
            return null;

        return lMainCamera.transform.parent != null ? lMainCamera.transform.parent : lMainCamera.transform;
    }

    public static Camera getUIGameplayCamera()
    {
        if (_uiGameplayCamera == null)
        {
            GameObject lAnchor = GameObject.Find(UI_GAMEPLAY_CAMERA_ANCHOR_PATH);
            _uiGameplayCamera = lAnchor != null ? lAnchor.transform.parent.camera : null;
        }

        return _uiGameplayCamera;
    }
}
