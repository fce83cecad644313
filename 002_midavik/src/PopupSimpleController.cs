/*
 * Message popup that fills its Title and Content labels from the "title" and "content" entries of
 * its data. It shows one centre button labelled CLOSE, which returns to the previous popup.
 */
using UnityEngine;


public class PopupSimpleController : SimpleScreen
{
    private UIButton _btn;

    public override void Init(GameObject view, ScreenData data)
    {
        base.Init(view, data);
        UILabel lblTitle = view.transform.Find("Title").GetComponent<UILabel>();
        // A non-string entry gives null text through as, but the data Hashtable itself must be
        // set.
        lblTitle.text = data.data["title"] as string;

        UILabel lblContent = view.transform.Find("Content").GetComponent<UILabel>();
        lblContent.text = data.data["content"] as string;

        _btn = view.transform.Find("BtnCenter").GetComponent<UIButton>();
        _btn.gameObject.SetActive(true);

        UILabel uilblBtn = view.transform.Find("BtnCenter/Label").GetComponent<UILabel>();
        uilblBtn.text = "CLOSE";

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
