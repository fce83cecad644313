/*
 * Runs the narrator speech box. Start queues a random message key if none is set, then plays the
 * incoming sound. Update swaps the narrator's sprite frames. onTweenInDone starts a coroutine that
 * plays the message's voice clip and types its localized text letter by letter, waits, and then
 * tweens the box off-screen. NEXT_MESSAGE is static, so another screen can choose the line before
 * this object starts. It is cleared once the typing coroutine has read it.
 */
using System.Collections;
using System;
using UnityEngine;
public class ContributeNarratorController : MonoBehaviour {

    #region const

    private enum STATES {
        IDEL,
        TALKING,
        BLINK };
    /// <summary>
    /// Seconds between typed letters; MessageDelay is how many seconds the finished text stays
    /// before the box closes.
    /// </summary>
    public static float LeterDelay = 0.01f;
    public static float MessageDelay = 5;
    /// <summary>
    /// Each entry is used twice: whole, as the sound name, and its last "/" segment as the
    /// localization key.
    /// </summary>
    public static string[] MESSAGES = { "Contribute/approach"
                                      ,"Contribute/checkback"
                                      ,"Contribute/contribution"
                                      ,"Contribute/everycharge"
                                      ,"Contribute/everyhybrid"
                                      ,"Contribute/goodjob"
                                      ,"Contribute/greattosee"
                                      ,"Contribute/hopelost"
                                      ,"Contribute/leonardo"
                                      ,"Contribute/longbefore"
                                      ,"Contribute/welcomeback"};
    #endregion
    #region public

    public UISprite image;
    public UIWidget box;
    public UILabel content;
    private static string _next_message;
    public static string NEXT_MESSAGE { get{return _next_message;} set{_next_message = value;}}


    #endregion

    #region private

    private bool _inProgress, _pendingSpeedUp, _pendingHide;
    private STATES _state;
    private float _time;
    private int _aniCount;
    private SoundController _sound;
    #endregion

    #region api

    private void Start() {
        content.width = 100;
        _inProgress = _pendingSpeedUp = _pendingHide = false;
        _state = STATES.IDEL;
        _time = 0;
        _aniCount = 0;
        // A key set by another screen (for example the contribute screen's first-time line) wins
        // over a random pick.
        if (NEXT_MESSAGE == null) {
            NEXT_MESSAGE = GetRandomSound(MESSAGES);
        }
        Facade.PlaySound(new PlaySoundDescription("Message-Icoming", new FPlaySoundDescription("main.sfx", 1)));
    }
    private void Update() {
        _time += Time.deltaTime;
        // Advances the animation roughly every 0.08 seconds rather than every frame.
        if (_time > 0.08f) {
            string[] images = null;
            switch (_state) {
                case STATES.IDEL:
                    images = TalkingNarratorAni.M_IDLE;
                    break;
                case STATES.TALKING:
                    images = TalkingNarratorAni.M_TALK;
                    break;
            }
            // About a 3% chance per animation step to show a blink frame instead of the idle or
            // talking frame.
            if (UnityEngine.Random.value > 0.97f) {
                images = TalkingNarratorAni.M_BLINK;
            }
            _time = 0;
            // One counter is shared by all frame arrays and wrapped by the length of the array in
            // use, so switching arrays never indexes past the end.
            _aniCount++;
            _aniCount %= images.Length;
            image.spriteName = images[_aniCount];
        }
    }

    public void onTweenInDone() {
            // The coroutine runs at once up to its first yield, and it reads NEXT_MESSAGE for the
            // sound before then. Clearing the key must therefore come after this call.
            StartCoroutine("AddLetterDelay", NEXT_MESSAGE);
            _state = STATES.TALKING;
            NEXT_MESSAGE = null;
    }
    private IEnumerator AddLetterDelay(string text) {
        _inProgress = true;
        // Keeps the text after the last "/": "Contribute/goodjob" becomes the localization key
        // "goodjob".
        string[] a = text.Split(new string[] {"/"},StringSplitOptions.None);
        if(a.Length>0) {
            text=a[a.Length-1];
        }
        text = Localization.Get(text);
        SetText(string.Empty);
        if (!_pendingHide) {
            _sound = Facade.PlaySound(new PlaySoundDescription(NEXT_MESSAGE, new FPlaySoundDescription("main.sfx", 1)));
            // OnSoundDone runs when the clip's length has passed, returning the mouth to idle even
            // if typing is still going on.
            Invoke("OnSoundDone", _sound.Time);
            for (int i=0; i < text.Length; ++i) {
                SetText(content.text + text[i]);
                float timeToNextLetter = LeterDelay;
                // Waits out each letter's delay frame by frame; either pending flag ends the wait
                // at once.
                while (timeToNextLetter > 0 && !(_pendingSpeedUp || _pendingHide)) {
                    yield return null;
                    timeToNextLetter -= Time.deltaTime;
                }
            }
            if (_inProgress)
            {
                yield return null;
            }
            // When typing was cut short, the whole text is shown in one step.
            if (_pendingSpeedUp || _pendingHide) {
                SetText(text);
            }
            _pendingSpeedUp = false;
            float restTime = MessageDelay;
            while (restTime > 0 && !(_pendingSpeedUp || _pendingHide)) {
                yield return null;
                restTime -= Time.deltaTime;
            }
            
        }
        _pendingSpeedUp = false;
        _pendingHide = false;
        // Slides the box up to y 1049, keeping its x, over 0.75 seconds.
        TweenPosition tween = TweenPosition.Begin(gameObject, 0.75f, new Vector3(gameObject.transform.localPosition.x, 1049f, 0));
        tween.method = UITweener.Method.EaseOut;
        Facade.PlaySound(new PlaySoundDescription("Message-Close", new FPlaySoundDescription("main.sfx", 1)));
    }

    private void SetText(string text) {
        content.text = text;
        content.Update();
    }

    private void OnSoundDone() {
        _state = STATES.IDEL;
        _inProgress = false;
    }

    private void OnDestroy() {
        // _inProgress still true means the voice clip has not reached its end, so it is faded out
        // over 2 seconds.
        if(_inProgress) {
            _sound.fadeOut(2);
        }
        _sound=null;
    }

    /// <summary>
    /// The integer Range excludes its upper bound, so the index runs from 0 to Length-1.
    /// </summary>
    public static string GetRandomSound(string[] list) {
        return list[UnityEngine.Random.Range(0,list.Length)];
    }
    #endregion
}
