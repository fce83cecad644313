/*
 * Builds the credits screen. It loads the background, shuffles the comma-separated localized
 * names, appends a fixed credits block, uppercases the text, and scrolls it upward in a 40-second
 * loop. Init swaps the game music for screen music, and the back button restores it.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

using midavik;

public class CreditsScreenController : SimpleScreen {


    #region Property
    #endregion

    #region Public StateVars
    #endregion

    #region Public Methods
    #endregion

    #region Private StateVars

    private UIButton _btnBack;
    private SoundController _music;
    #endregion


    #region Private Methods
    #endregion

    #region api

    public override void Init(GameObject view, ScreenData data) {
        base.Init(view, data);
        
        string _res = "MainWelririx/img"+Garravel.UIResourcesQualityController.Instance.CurrentLevelPostfix;
        view.transform.FindChild("BG").GetComponent<UITexture>().mainTexture = Resources.Load(_res+"/BG-Credits-Portal") as Texture2D;
        _btnBack = view.transform.FindChild("Back").GetComponent<UIButton>();

        
        EventDelegate.Add(_btnBack.onClick, onClickBack);

        // Splits on the comma character.
        string[] _credits = Localization.Get("credits").Split(","[0]);
        new System.Random().Shuffle<string>(_credits);
        StringBuilder _sb = new StringBuilder();
        foreach (string _line in _credits)
        {
            _sb.Append(_line).Append("\n");
        }
        _sb.Append("\n\n").Append(Localization.Get("callezo_credits"));

        UILabel _label = view.transform.FindChild("Names").GetComponent<UILabel>();
        _label.text = _sb.ToString().ToUpper();
        // Updating the label first makes its height match the new text, which the tween target
        // below depends on.
        _label.Update();

        // Moving to 900 plus the label's height carries the whole text past the top before the
        // loop restarts.
        TweenPosition tween = TweenPosition.Begin(_label.gameObject, 40, new Vector3(0, 900 + _label.height, 0));
        tween.style = UITweener.Style.Loop;
        

        Facade.InstanceFacade.StopMusic();
        _music = Facade.PlaySound(new PlaySoundDescription("portal_helpscreen_music_wav", new FPlaySoundDescription("main.music", int.MaxValue)));

    }

    public void onClickBack() {
        if(isLocked) {
            return;
        }
        transitTo(new ScreenData(Screens.MAIN_START_SCREEN));
        Facade.PlaySound(new PlaySoundDescription("Button-Back", new FPlaySoundDescription("main.sfx", 1)));
        // Fades out the screen's music and restarts the main music; the lock then ignores further
        // taps.
        _music.fadeOut(2);
        _music = null;
        Facade.InstanceFacade.StartMusic(false);
        isLocked = true;
    }

    public override void Clean() {
        // Removes the back handler added in Init.
        EventDelegate.Remove(_btnBack.onClick, onClickBack);
        _btnBack = null;
        base.Clean();
    }
    #endregion
}

static class RandomExtensions {
    /// <summary>
    /// Fisher-Yates shuffle in place. Next(n--) picks k from 0 to n-1 and then swaps it with the
    /// last unshuffled slot. For length 3: first k is in 0..2 and is swapped with index 2, then k
    /// is in 0..1 and swapped with index 1. Arrays of length 0 or 1 are left as they are.
    /// </summary>
    public static void Shuffle<T>(this System.Random rng, T[] array) {
        int n = array.Length;
        while (n > 1) {
            int k = rng.Next(n--);
            T temp = array[n];
            array[n] = array[k];
            array[k] = temp;
        }
    }
}
