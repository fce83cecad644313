/*
 * Shows a sector briefing: a narrator sprite animates while the sector description types out
 * letter by letter over a voice clip and a background sound. The confirm button fades that sound,
 * starts the sector's atmosphere and enables a fade-out tween. OnFadeOut then unlocks the map
 * button and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class SectorBriefingController : MonoBehaviour
{
    public UISprite narrator;
    public UITexture background;
    public UILabel titel, content;
    public UIButton confirm;

    private STATES _state;
    private float _time;
    private int _aniCount;
    private SoundController _sound;
    private SoundController _atmo;
    private bool _inProgress;
    private int _sectorOrder;
    private MapController _mapController;
    /// <summary>
    /// Minimum seconds between typed letters; at most one letter appears per frame.
    /// </summary>
    private static float LeterDelay = 0.005f;

    public void Init(midavik.Sector sector, MapController mapController, bool fadeIn = false)
    {
        string prefix   = "MainWelririx/img" + Garravel.UIResourcesQualityController.Instance.CurrentLevelPostfix;
        background.mainTexture = Resources.Load(prefix + "/BG-Preloader-Sector") as Texture2D;

        titel.text      = sector.name.ToUpper();

        EventDelegate.Add(confirm.onClick, OnClick);

        _inProgress = false;
        _state      = STATES.IDEL;

        _time       = 0;
        _aniCount   = 0;
        SetText(string.Empty);

        // The voice clip name pads orders below 10 to two digits: order 7 gives
        // Sectorbriefing/Sector_07 and order 12 gives Sector_12.
        StartCoroutine(
            AddLetterDelay(sector.description,
                           "Sectorbriefing/Sector_" + (sector.order < 10 ? "0" + sector.order : sector.order.ToString()))
        );

        _sectorOrder = sector.order;

        _atmo       = Facade.PlaySound(new PlaySoundDescription("rauschen", new FPlaySoundDescription("main.sfx", int.MaxValue)));
        _mapController = mapController;

        if (fadeIn)
        {
            TweenPosition pos    = TweenPosition.Begin(gameObject, 0.3f, Vector3.zero);
            pos.from             = new Vector3(0, 1536, 0);
        }
    }

    /// <summary>
    /// Advances the narrator frame each time more than 0.09 s has passed, with a 3% chance per step
    /// of a blink frame instead. The modulo keeps the index inside whichever array was chosen, so
    /// with 3 blink frames an index of 4 moves to 5 % 3 = 2.
    /// </summary>
    void Update()
    {
        _time   += Time.deltaTime;
        if (_time > 0.09f)
        {
            string[]            anim = null;
            switch (_state)
            {
                case STATES.IDEL:
                    anim    = TalkingNarratorAni.M_IDLE;
                    break;

                case STATES.TALKING:
                    anim    = TalkingNarratorAni.M_TALK;
                    break;
            }

            if(Random.value > 0.97f)
            {
                anim    = TalkingNarratorAni.M_BLINK;
            }

            _time  = 0;
            _aniCount++;
            _aniCount                %= anim.Length;
            narrator.spriteName       = anim[_aniCount];
        }
    }

    private enum STATES
    {
        IDEL = 0,
        TALKING,
        BLINK,
    }

    /// <summary>
    /// Waits 1.5 s, switches to talking, starts the voice, schedules OnSoundDone for the clip
    /// length and then types the text.
    /// </summary>
    private IEnumerator AddLetterDelay(string text, string sound)
    {
        yield return new WaitForSeconds(1.5f);

        _state = STATES.TALKING;
        _inProgress = true;
        SetText(string.Empty);

        _sound = Facade.PlaySound(
            new PlaySoundDescription(sound, new FPlaySoundDescription("main.sfx", 1))
        );

        // The talking state ends with the voice, not with the typing.
        Invoke("OnSoundDone", _sound.Time);

        for (int nChar = 0; nChar < text.Length; ++nChar)
        {
            SetText(content.text + text[nChar]);

            float timeToNextLetter = LeterDelay;
            while (timeToNextLetter > 0.0f)
            {
                yield return null;
                timeToNextLetter -= Time.deltaTime;
            }
        }
    }

    private void OnSoundDone()
    {
        _state      = STATES.IDEL;
        _inProgress = false;
    }

    private void SetText(string text) 
    {
        content.text = text;
        // Refreshes the label at once instead of waiting for its own update.
        content.Update();
    }

    private void OnClick()
    {
        _atmo.fadeOut(2.0f);
        Facade.InstanceFacade.StartAtmo(_sectorOrder);

        Facade.PlaySound(
            new PlaySoundDescription("Button-Normal", new FPlaySoundDescription("main.sfx", 1))
        );

        // Removing the handler makes further presses do nothing while the fade runs.
        EventDelegate.Remove(confirm.onClick, OnClick);

        GetComponent<TweenAlpha>().enabled  = true;
    }

    public void OnFadeOut()
    {
        _mapController.UnlockBtn();
        _mapController  = null;

        NGUITools.Destroy(gameObject);
    }

    /// <summary>
    /// A voice that is still playing is faded out rather than cut.
    /// </summary>
    private void OnDestroy()
    {
        if (_inProgress)
        {
            _sound.fadeOut(2.0f);
        }
        _sound  = null;
        _atmo   = null;
    }
}
