/*
 * Help popup that shows one image, named by the "image" entry of its data, from the
 * quality-specific image folder. A click on the view's event trigger closes it, and Clean removes
 * that handler.
 */
using UnityEngine;

public class PopupHelpController : SimpleScreen
{
    private UIEventTrigger _btn;

    public override void Init(GameObject view, ScreenData data)
	{
		base.Init(view, data);

		string postfix = "MainWelririx/img" + Garravel.UIResourcesQualityController.Instance.CurrentLevelPostfix;
        UITexture tex = view.transform.Find("Texture").GetComponent<UITexture>();
		tex.mainTexture = Resources.Load(postfix +"/" + data.data["image"]) as Texture2D;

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
