/*
 * Shows the full-version purchase confirmation with a background loaded for the current quality
 * level, and closes it when the close button is pressed.
 */
using midavik;
using UnityEngine;

public class PopupBoughtFullVersionController : SimpleScreen {
    private UIButton _btnClose;

    public override void Init(GameObject view, ScreenData data) {
        base.Init(view, data);

        string root = "MainWelririx/img" + Garravel.UIResourcesQualityController.Instance.CurrentLevelPostfix;
        view.transform.GetComponent<UITexture>().mainTexture = Resources.Load(root + "/Popup-Full-Version-Successful") as Texture2D;

        _btnClose = view.transform.FindChild("close").GetComponent<UIButton>();
        EventDelegate.Add(_btnClose.onClick, onClick);
    }

    public void onClick() { // event triggers
        // The base screen's isLocked lets only the first click through; nothing here resets it, so
        // later clicks are ignored.
        if (isLocked) {
            return;
        }

        isLocked = true;

        UIButton e = UIButton.current;

        if (e == _btnClose) {
            // close
            Facade.PlaySound(new PlaySoundDescription("Button-Close", new FPlaySoundDescription("main.sfx", 1)));
            closePopup();
            return;
        }
    }

    public override void Clean() {
        EventDelegate.Remove(_btnClose.onClick, onClick);

        base.Clean();
    }
}
