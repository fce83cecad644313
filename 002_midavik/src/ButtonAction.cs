/*
 * Relays NGUI-style input callbacks (click, press, hover) to the GameObject in previus_btn as the
 * matching mouse messages, and tells ContextPausingManager whether the pointer is over a button. A
 * three-value State lets EnableButton and DisableButton swap _button's sprite name only when the
 * state actually changes.
 */
using UnityEngine;

public class ButtonAction : MonoBehaviour {

	public GameObject previus_btn;
    public UIImageButton _button;
    public string enableSptite;
    public string disableSprite;
    
    public enum State
    {
        UNDEFINED = 0,
        ENABLED = 1,
        DISABLED = 2
    }
    
    /// <summary>
    /// Starts UNDEFINED, so the first EnableButton or DisableButton call always applies its sprite.
    /// </summary>
    protected State state = State.UNDEFINED;
    
    ContextPausingManager _contextPausingManager;
    
	// Use this for initialization
	void Awake () 
    {
        _contextPausingManager = ContextPausingManager.getInstance();
	}
	void OnClick() {
		// A click is forwarded as a mouse exit, so the target leaves its hover look after the
		// click.
		previus_btn.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
	}
	
	void OnPress()
	{
		previus_btn.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
	}
	
	void OnHover(bool hover) {
		 // Each hover change both forwards the matching enter or exit message and toggles the
		 // hover pause, so the pause stays in step with the pointer.
		 if(hover)
		{
			previus_btn.SendMessage("OnMouseOver", SendMessageOptions.DontRequireReceiver);
            _contextPausingManager.pauseOnOverButton(true);
		}
		else
		{
			previus_btn.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
		    _contextPausingManager.pauseOnOverButton(false);
		}
	}
	
	private void EnableButton()
	{
        // Repeated calls with the same state do nothing, so the sprite is not reassigned and
        // OnEnable is not sent again.
        if (state != State.ENABLED)
        {
		    state = State.ENABLED;
            _button.normalSprite = enableSptite;
            SendMessage("OnEnable");
        }
	}
	
	private void DisableButton()
	{
        if (state != State.DISABLED)
        {
		    state = State.DISABLED;
		    if (_button != null)
                _button.normalSprite  = disableSprite;
		    SendMessage("OnEnable");
        }
	}
}
