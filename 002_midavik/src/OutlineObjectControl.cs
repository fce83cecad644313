/*
 * Swaps the shader of every given material between hover and idle states. Entering also subscribes
 * to the pausing manager's "pause_event". When that event arrives with false as its first datum
 * and the object under the pointer is a different one, the materials go idle and the listener is
 * removed. onMouseExitState only swaps shaders and leaves the listener in place.
 */
using UnityEngine;

public class OutlineObjectControl
{
	private Material[] _myMaterials;
	private GameObject _gameObject;
	private ContextPausingManager _contextPausingManager;

	public OutlineObjectControl(Material[] pMaterials, GameObject pObject)
	{
		_contextPausingManager = ContextPausingManager.getInstance();
		_myMaterials = pMaterials;
		_gameObject = pObject;
	}

	public void onMouseEnterState()
	{
		_contextPausingManager.addEventListener("pause_event", handlePauseZoomInOut);

		for (int i = 0; i < _myMaterials.Length; i++)
		{
			_myMaterials[i].shader = GameGlobalVariables.Shaders.SHADER_ON_MOUSE_OVER;
		}
	}

	public void onMouseOverState()
	{
		for (int i = 0; i < _myMaterials.Length; i++)
		{
			_myMaterials[i].shader = GameGlobalVariables.Shaders.SHADER_ON_MOUSE_OVER;
		}
	}

	public void onMouseExitState()
	{
		for (int i = 0; i < _myMaterials.Length; i++)
		{
			_myMaterials[i].shader = GameGlobalVariables.Shaders.SHADER_IDLE;
		}
	}

	private void handlePauseZoomInOut(CustomEvent e)
	{
		if (!(bool) e.getData()[0] && ScreenWorldTools.getOfObjectFromScreen(GridControl.gameMousePositionV2) != _gameObject)
		{
			onMouseExitActions();
		}
	}

	private void onMouseExitActions()
	{
		_contextPausingManager.removeEventListener("pause_event", handlePauseZoomInOut);

		for (int i = 0; i < _myMaterials.Length; i++)
		{
			_myMaterials[i].shader = GameGlobalVariables.Shaders.SHADER_IDLE;
		}
	}
}
