/*
 * Shows a narrator message box. The key in NEXT_MESSAGE, or a hint chosen in Start, is typed out
 * letter by letter while a voice clip under the same key plays and the portrait animates. The
 * static NEXT_MESSAGE is shared by all instances; onTweenInDone consumes it and clears it, so the
 * next narrator picks a fresh hint unless something sets it first. After the text and a rest
 * period, the box tweens up off screen. Hints rotate through a comma-separated list stored in the
 * config table, and the list is reshuffled once it runs out.
 */
using UnityEngine;
using System.Collections;
using midavik;
using Garravel;
using System;
using System.Collections.Generic;

public class NarratorController : MonoBehaviour {
    /// <summary>
    /// Seconds between typed letters; MessageDelay is the number of seconds the finished message
    /// stays before the box leaves.
    /// </summary>
    public static float LeterDelay = 0.01f;
    public static float MessageDelay = 5f;

    /// <summary>
    /// Comma-separated hint keys with no spaces. The part after the last slash is the localization
    /// key, and the whole key is the sound name.
    /// </summary>
    public static string NORMAL_HINTS = "Normal_Hints/SnowedBorderGoal,Normal_Hints/5Missions,Normal_Hints/Stars," +
        "Normal_Hints/zoom,Normal_Hints/volume,Normal_Hints/firstexplore,Normal_Hints/armory," +
        "Normal_Hints/Achievements,Normal_Hints/zoom2,Normal_Hints/thrust3,Normal_Hints/useCrystals," +
        "Normal_Hints/armorexpensive,Normal_Hints/iggui,Normal_Hints/replay,Normal_Hints/shieldupgrade," +
        "Normal_Hints/cheerup1,Normal_Hints/shieldgeneration1,Normal_Hints/controls,Normal_Hints/opencombo," +
        "Normal_Hints/combo,Normal_Hints/combokeep,Normal_Hints/drainpartially,Normal_Hints/movewhiledrain,Normal_Hints/draiunthrough," +
        "Normal_Hints/gloveupgrade1,Normal_Hints/thrustwhiledrain,Normal_Hints/switchglove1,Normal_Hints/groundplates," +
        "Normal_Hints/air1,Normal_Hints/activee,Normal_Hints/contributebutton,Normal_Hints/revive,Normal_Hints/energycontainers," +
        "Normal_Hints/cheerup5,Normal_Hints/Goal,Normal_Hints/cheerup7,Normal_Hints/earth1,Normal_Hints/armor1,Normal_Hints/secattrb," +
        "Normal_Hints/aim,Normal_Hints/water1,Normal_Hints/fire2,Normal_Hints/cheerup6,Normal_Hints/venture,Normal_Hints/air2,Normal_Hints/cheerup3," +
        "Normal_Hints/water2,Normal_Hints/combo3,Normal_Hints/earth2,Normal_Hints/efficient,Normal_Hints/thrust2,Normal_Hints/goal3,Normal_Hints/comboalive," +
        "Normal_Hints/cheerup4,Normal_Hints/cheerup2";

    public static string[] GOALS = { "Achievements/goal1", "Achievements/goal2" };

    public static string[] SECTOR_COMPLETED = { "Perfect_Sector/welldone", 
                                                  "Perfect_Sector/welldone2",
                                                  "Perfect_Sector/welldone3",
                                                  "Perfect_Sector/wow1",
                                                  "Perfect_Sector/wow2",
                                                  "Perfect_Sector/wow3",
                                                  "Normal_Hints/Recharge"};

    private static string _next_message;
    public static string NEXT_MESSAGE {
        get {
            return _next_message;
        }
        set {
            _next_message = value;
        }
    }

    public UISprite image;
    public UIWidget box;
    public UILabel content;
    private bool _inProgress;
    private bool _pendingSpeedUp;
    private bool _pendingHide;
    private enum STATES { IDEL, TALKING, BLINK }
    private STATES _state;
    private float _time;
    private int _aniCount;

    private SoundController _sound;

    void Start() {
        content.width = 100;
        _inProgress = false;
        _pendingSpeedUp = false;
        _pendingHide = false;
        _state = STATES.IDEL;
        _time = 0f;
        _aniCount = 0;

        if (NEXT_MESSAGE == null) {
            // Gives about a 0.2% chance of showing the random1 hint instead of the next rotated
            // one.
            if (UnityEngine.Random.value <= 0.002f) {
                NEXT_MESSAGE = "Normal_Hints/random1";
            } else {
                NEXT_MESSAGE = getNormalHint();
            }
        }

        Facade.PlaySound(new PlaySoundDescription("Message-Icoming", new FPlaySoundDescription("main.sfx", 1)));
    }

    void Update() {
        _time += Time.deltaTime;
        // The animation advances every 0.08 seconds; the frame list follows the state, with a 3%
        // chance per step of using a blink frame instead.
        if (_time > 0.08f) {
            string[] ani = null;

            switch (_state) {
                case STATES.IDEL:
                    ani = TalkingNarratorAni.F_IDLE;
                    break;
                case STATES.TALKING:
                    ani = TalkingNarratorAni.F_TALK;
                    break;
            }

            if (UnityEngine.Random.value > 0.97f) {
                ani = TalkingNarratorAni.F_BLINK;
            }

            _time = 0f;
            _aniCount++;
            // Wraps the counter to the current list's length, because the idle, talk and blink
            // lists can swap between steps.
            _aniCount %= ani.Length;
            image.spriteName = ani[_aniCount];
        }
    }

    public void onTweenInDone() {
        // Unity runs the coroutine up to its first yield right away, so the coroutine reads
        // NEXT_MESSAGE for the sound before the line below clears it.
        StartCoroutine("AddLetterDelay", NEXT_MESSAGE);
        _state = STATES.TALKING;

        NEXT_MESSAGE = null;
    }

    public void onTweenOutDone() { }

    private IEnumerator AddLetterDelay(string text) {
        _inProgress = true;

        // Only the last path segment is localized, so "Normal_Hints/combo" becomes "combo".
        string[] t = text.Split(new string[] { "/" }, StringSplitOptions.None);

        if (t.Length > 0) {
            text = t[t.Length - 1];
        }

        text = Localization.Get(text);

        SetText(string.Empty);

        // If a hide request exists at the start, typing, the sound and the rest period are
        // skipped, and the box goes straight to the exit tween.
        if (!_pendingHide) {
            _sound = Facade.PlaySound(new PlaySoundDescription(NEXT_MESSAGE, new FPlaySoundDescription("main.sfx", 1)));
            // When the clip's length has passed, OnSoundDone returns the portrait to idle and
            // clears _inProgress.
            Invoke("OnSoundDone", _sound.Time);

            for (int i = 0; i < text.Length; i++) {
                SetText(content.text + text[i]);
                float timeToNextLetter = LeterDelay;
                // Each letter waits LeterDelay seconds, but a speed-up or hide request ends every
                // remaining wait at once.
                while (timeToNextLetter > 0 && !_pendingSpeedUp && !_pendingHide) {
                    yield return null;
                    timeToNextLetter -= Time.deltaTime;
                }
            }

            if (_inProgress) {
                yield return null;
            }

            // After a skip, this reset ensures the full localized string is shown.
            if (_pendingSpeedUp || _pendingHide) {
                SetText(text);
            }
            _pendingSpeedUp = false;

            float restTime = MessageDelay;
            while (restTime > 0 && !_pendingSpeedUp && !_pendingHide) {
                yield return null;
                restTime -= Time.deltaTime;
            }
        }

        _pendingSpeedUp = false;
        _pendingHide = false;

        // Slides the box up to y 1049 over 0.75 seconds while keeping its x.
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

    void OnDestroy() {
        // A clip that is still playing, because OnSoundDone has not run yet, fades out over 2
        // seconds instead of stopping abruptly.
        if (_inProgress) {
            _sound.fadeOut(2f);
        }

        _sound = null;
    }

    /** 
     * Gets last shown message key from database.
     * Removes from the db key and return the message key itself.
     */
    private string getNormalHint() {
        // "-1" marks an absent entry, so the first call seeds the table with the full hint list.
        if (Facade.InstanceFacade.data.dataProvider.Configs.getByKey("main_normal_hints", "-1").value == "-1") { // default value
            Facade.InstanceFacade.data.dataProvider.Configs.update("main_normal_hints", NORMAL_HINTS);
        }

        string[] result = Facade.InstanceFacade.data.dataProvider.Configs.getByKey("main_normal_hints", NORMAL_HINTS).value.Split(new string[] {","}, StringSplitOptions.None);
        // Takes the head of the list and stores the rest. For example, "a,b,c" returns "a" and
        // stores "b,c"; a lone "c" returns "c" and stores a freshly shuffled full list.
        string last = result[0];
        ArrayWrapper.RemoveAt(ref result, 0);

        string toBe = string.Empty;

        if (result.Length > 0) {
            toBe += result[0];
            for (int i = 1; i < result.Length; i++) {
                toBe += "," + result[i];
            }
        } else {
            result = NORMAL_HINTS.Split(new string[] { "," }, StringSplitOptions.None);
            RandomExtensions.Shuffle(new System.Random(), result);
            toBe += result[0];
            for (int i = 1; i < result.Length; i++) {
                toBe += "," + result[i];
            }
        }

        Facade.InstanceFacade.data.dataProvider.Configs.update("main_normal_hints", toBe);

        return last.Trim();
    }

    /// <summary>
    /// Picks any element, because the int overload of Random.Range excludes the upper bound; the
    /// list must not be empty.
    /// </summary>
    public static string GetRandomSound(string[] list) {
        return list[UnityEngine.Random.Range(0, list.Length)];
    }

}
