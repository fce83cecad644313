/*
 * Runs the contribute popup. Init loads a background from the quality-specific image folder and
 * finds the Close and Proceed buttons. Their click handlers are attached only when PopupController
 * reports that the slide-in has finished. Proceed shows the loader, checks the network, and then
 * runs a CheckFacebook task through the shared MTTaskManager. The result either opens a message
 * popup or closes every popup and moves to the contribute screen, and isLocked keeps further taps
 * out while this runs.
 */
using UnityEngine;
using System.Collections;

public class PopupContributeController : SimpleScreen, IPopupTransitionHelper
{
	private UIButton _btnLeft;
	private UIButton _btnRight;
	private bool _facebookconnected;

    public override void Init(GameObject view, ScreenData data)
	{
		base.Init(view, data);

		string postfix = "MainWelririx/img" + Garravel.UIResourcesQualityController.Instance.CurrentLevelPostfix;
		UITexture texBg = view.GetComponent<UITexture>();
		texBg.mainTexture = Resources.Load(postfix + "/Contribute-PopUp") as Texture2D;

		// The unboxing cast needs a bool under "facebookconnected"; a missing key or a value of
		// another type throws here.
		_facebookconnected = (bool)data.data["facebookconnected"];

		_btnLeft = view.transform.Find("Close").GetComponent<UIButton>();
		_btnRight = view.transform.Find("Proceed").GetComponent<UIButton>();
	}

	public void OnTransitionInDone()
	{
		EventDelegate.Add(_btnLeft.onClick, onClick);
		EventDelegate.Add(_btnRight.onClick, onClick);
	}

	public void onClick()
	{	
		if (isLocked)
			return;

		UIButton btn = UIButton.current;
        if (btn == _btnLeft)
        {
            Facade.PlaySound(new PlaySoundDescription("Button-Back", new FPlaySoundDescription("main.sfx", 1)));
			closePopup();
        }
        else if (btn == _btnRight)
        {
            Facade.PlaySound(new PlaySoundDescription("Button-Call-1", new FPlaySoundDescription("main.sfx", 1)));
			toggleLoader();
			ConnectionTest.isNetworkAvailable(this.onNetworkConnection, "contribute", null);
        }   

		// Set after either button, so a second tap cannot start another close or network check.
		isLocked = true;
	}

	private void connect()
	{	
		// Shows the loader again, because onNetworkConnection hid it just before calling here.
		toggleLoader();

		MTTaskManager taskManagerObj = Facade.InstanceFacadeGameObject.GetComponent<MTTaskManager>();
		CheckFacebook task = Facade.InstanceFacadeGameObject.AddComponent<CheckFacebook>();
		task.complete += onFacebookComplete;
		taskManagerObj.AddTask(task);
		taskManagerObj.StartTasks();
	}

	public void onNetworkConnection(bool isConnected, string testtype, string error)
	{
		toggleLoader();

		if(isConnected)
		{
			connect();
		}
		else
		{
			closePopup();

			Hashtable popupData = new Hashtable();
			popupData.Add("title", Localization.Get("hq_offline_title"));
			popupData.Add("content", Localization.Get("hq_offline_body"));

			openPopup(new ScreenData(Screens.SIMPLE_POPUP, popupData));
		}

		isLocked = false;	
	}

	private void onFacebookComplete(ITask task)
	{
		// When settings are locked, the loader is hidden and this popup is replaced by a message
		// popup.
		if(((CheckFacebook)task).isSettingsLocked)
		{
			toggleLoader();
			closePopup();

			Hashtable popupData = new Hashtable();
			popupData.Add("title", "FACEBOOK CONNECTION ERROR");
			popupData.Add("content", "Go to the settings of your iPad and enable the LP Recharge App in your Facebook settings!");
			
			openPopup(new ScreenData(Screens.SIMPLE_POPUP, popupData));
		}
		else
		{
			if(RemoteSettings.PROVIDER_FRIENDS != null)
			{
				closeAllPopups();
				transitTo(new ScreenData(Screens.CONTRIBUTE_SCREEN));
			}
			else
			{
				// With no friend provider yet, the loader is hidden and the popup unlocked, so
				// Proceed can be tapped again.
				toggleLoader();
				isLocked = false;
			}
		}	
	}

	public override void Clean()
	{
        EventDelegate.Remove(_btnLeft.onClick, onClick);
        EventDelegate.Remove(_btnRight.onClick, onClick);

		_btnLeft = null;
		_btnRight = null;
        
        base.Clean();
	}
    
}
