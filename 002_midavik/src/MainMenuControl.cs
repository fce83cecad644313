/*
 * Hides the welcome screen's progress text and starts loading the game scene at once; while this
 * scene remains, each frame repositions that text from the screen height and sets its loading
 * message.
 */
using UnityEngine;


public class MainMenuControl : MonoBehaviour
{
    private GUIText _progressBarInfoGUIText;
    private LevelGridControl _levelGridControl;

    private void Start() 
	{
        _progressBarInfoGUIText = Main.FindGameObject("GUI-Welcome").transform.Find("ProgressBarInfoText").guiText;
        _progressBarInfoGUIText.enabled = false;

        Application.LoadLevel(SceneInfo.SceneIDs.GAME);
	}
	
	
	private void Update()
	{
        _progressBarInfoGUIText.pixelOffset = new Vector2(10, Screen.height - 10);
        _progressBarInfoGUIText.text = "Loading. Please wait...";
    }
}
