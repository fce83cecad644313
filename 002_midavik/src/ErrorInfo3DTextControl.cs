/*
 * Gives a cached instance looked up on the main game object. Its entry points take a world
 * position and a display time that defaults to one second: one for an error sign chosen by texture
 * ID, one for damage text.
 */
using UnityEngine;

public class ErrorInfo3DTextControl
    : MonoBehaviour {
    
    #region  Private properties
    private static ErrorInfo3DTextControl _meInstance;
    #endregion

    #region  getInstance function
    public static ErrorInfo3DTextControl getInstance() {
        if (_meInstance == null)
        {
            _meInstance = Main.GetMainGameObject().GetComponent<ErrorInfo3DTextControl>();
        }
        return _meInstance;
    }
    #endregion

    #region  Outer functions

    public void enableErrorInfo(Vector3 positionToShowErrorInfo, int signTextureID, float timeToBeShown = 1f)
    {
    }

    public void enableDamageInfo(Vector3 positionToShowScoreInfo, string scoreTextToShow, float timeToBeShown = 1f) {
    }

    #endregion
}
