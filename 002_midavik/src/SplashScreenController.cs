/*
 * Runs the splash screen. When the environment selector child reports its update done, it checks
 * for a stored user, shows the first sprite and starts the intro music. The end of the last
 * sprite's fade starts the intro movie. A tap goes straight to the main start screen, but only
 * when a user exists. Coming back from movie playback leads to gender selection for new players
 * and to the main start screen otherwise.
 */
using UnityEngine;
using System.Collections;

public class SplashScreenController : SimpleScreen 
{
    private TweenAlpha      _lastTween, _logoTween;
    private GameObject      _sprite1;
    private bool            _hasUser;
    private bool            _playing;

    private SoundController _music;

    public override void Init(GameObject view, ScreenData data)
    {
        base.Init(view, data);

        string                          prefix = "MainWelririx/img" + Garravel.UIResourcesQualityController.Instance.CurrentLevelPostfix;

        view.transform.FindChild("Background").GetComponent<UITexture>().mainTexture = Resources.Load(prefix + "/Bg01") as Texture2D;

        EventDelegate.Add(GetComponent<UIButton>().onClick, onClick);

        _lastTween              = view.transform.FindChild("Sprite5").GetComponent<TweenAlpha>();
        _logoTween              = view.transform.FindChild("Sprite4").GetComponent<TweenAlpha>();
        _sprite1                = view.transform.FindChild("Sprite1").gameObject;
        _lastTween.AddOnFinished(onTweenFinished);
        _logoTween.AddOnFinished(OnLogo);

        // The selector child is created here, and _hasUser stays false until its OnUpdateDone
        // fires.
        GameObject go = NGUITools.AddChild(gameObject, Facade.prefabFactory.GetPrototype("MainWelririx/Screens/EnvironmentSelector") as GameObject);
        go.GetComponent<EnvironmentSelectController>().OnUpdateDone += onUpdateDone;
    }

    private void onUpdateDone()
    {
        _hasUser                = Facade.InstanceFacade.data.dataProvider.Users.hasUser();
        _sprite1.SetActive(true);

        _music = Facade.PlaySound(
            new PlaySoundDescription("IntroStrings", new FPlaySoundDescription("main.music", 1))
        );
    }

    /// <summary>
    /// Removes the tap handler before the movie so the splash can no longer be left by tapping.
    /// </summary>
    private void onTweenFinished() 
    {
        EventDelegate.Remove(GetComponent<UIButton>().onClick, onClick);
        StartCoroutine(playIntro());
    }

    private void  onClick()
    {
        if (_hasUser)
        {
            EventDelegate.Remove(GetComponent<UIButton>().onClick, onClick);
            transitTo(new ScreenData(Screens.MAIN_START_SCREEN));

            _music.fadeOut(2.0f);
            Facade.InstanceFacade.StartMusic(false);
        }
    }

    public void OnLogo()
    {
        Facade.PlaySound(new PlaySoundDescription("logo", new FPlaySoundDescription("main.sfx", 1)));
    }

    /// <summary>
    /// Waits a second, then plays the intro; returning players may cancel it by tapping, while new
    /// players get no controls.
    /// </summary>
    private IEnumerator playIntro()
    {
        yield return new WaitForSeconds(1.0f);

        bool    skip    = _hasUser;

        Handheld.PlayFullScreenMovie(
            "introMobileVersion.mp4", 
            Color.black, 
            skip ? FullScreenMovieControlMode.CancelOnInput : FullScreenMovieControlMode.Hidden
        );

        _playing            = true;
    }

    /// <summary>
    /// A resume after the movie has started counts as its end, leading to the next screen and
    /// handing the music over.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (_playing && !pauseStatus)
        {
            if (!_hasUser)
            {
                transitTo(new ScreenData(Screens.GENDER_SCREEN));
            }
            else
            {
                transitTo(new ScreenData(Screens.MAIN_START_SCREEN));
            }

            _music.fadeOut(2.0f);
            Facade.InstanceFacade.StartMusic(false);
        }
    }

    /// <summary>
    /// Detaches the tap handler and both fade callbacks before the base cleanup.
    /// </summary>
    public override void Clean()
    {
        _music = null;

        EventDelegate.Remove(GetComponent<UIButton>().onClick, onClick);
        _lastTween.RemoveOnFinished(new EventDelegate(onTweenFinished));
        _lastTween                  = null;
        _logoTween.RemoveOnFinished(new EventDelegate(OnLogo));
        _logoTween                  = null;

        base.Clean();
    }
}
