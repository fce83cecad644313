/*
 * Turns GameplayInput pointer presses and releases into OnMouseDown and OnMouseUp messages for the
 * GUIElement under the pointer, hit-tested through a camera's GUILayer. Presses use the selected
 * main camera and Camera.main; releases use only Camera.main.
 */
using UnityEngine;

public class TouchControl : MonoBehaviour
{

    /// <summary>
    /// Returns null when the point lies outside the camera's pixel rectangle or the camera has no
    /// GUILayer; otherwise returns the layer's hit-test result, which may itself be null.
    /// </summary>
    private GUIElement FindGUIElement(Camera camera, Vector3 mousePosition)
    {
        if (!camera.pixelRect.Contains(mousePosition))
        {
            return null;
        }
        GUILayer layer = (GUILayer)camera.GetComponent(typeof(GUILayer));
        if (!layer)
        {
            return null;
        }
        return layer.HitTest(mousePosition);
    }




    // Update is called once per frame
    void Update()
    {
        Debug.Log("TOUCH CONTROL...");




        // A press is hit-tested against the selected main camera and against Camera.main; if both
        // are the same camera, it is hit-tested only once.
        if (GameplayInput.MainInputPointer.down)
        {
            GUIElement element = FindGUIElement(CameraSelection.getMainCamera(), GameplayInput.MainInputPointer.currentPosition);
            if (element)
            {
                element.SendMessage("OnMouseDown");
            }
        }

        if (GameplayInput.MainInputPointer.down && Camera.main != CameraSelection.getMainCamera())
        {
            GUIElement element = FindGUIElement(Camera.main, GameplayInput.MainInputPointer.currentPosition);
            if (element)
            {
                element.SendMessage("OnMouseDown");
            }
        }

        // Releases are hit-tested only against Camera.main, even when the press went to the
        // selected main camera.
        if (GameplayInput.MainInputPointer.up)
        {
            GUIElement element = FindGUIElement(Camera.main, GameplayInput.MainInputPointer.currentPosition);
            if (element)
            {
                element.SendMessage("OnMouseUp");
            }
        }



    }


}
