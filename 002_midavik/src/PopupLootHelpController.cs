/*
 * Loot help popup whose only behaviour is closing when the view's event trigger is clicked; Clean
 * removes the handler added in Init.
 */
using UnityEngine;

public class PopupLootHelpController : SimpleScreen
{
	private UIEventTrigger _btn;

    public override void Init(GameObject view, ScreenData data)
    {
        base.Init(view, data);
        _btn = view.GetComponent<UIEventTrigger>();

        EventDelegate.Add(_btn.onClick, onClickClose);
    }
	
	public void onClickClose()
	{
		closePopup();
	}
	
	public override void Clean()
	{
        EventDelegate.Remove(_btn.onClick, onClickClose);
        
        _btn = null;
        
        base.Clean();
	}
}
