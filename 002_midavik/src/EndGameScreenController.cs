/*
 * Plays the end-game sequence. Init loads the background, swaps the music and starts DoTweens,
 * which fades the headings S1 to S5 in and out on fixed timings. Along the way it starts the
 * scrolling credits and DoStats, which flies each statistic in and out. The skipEndGameScreen flag
 * in the screen data decides whether tapping to leave works at once or only after about 107
 * seconds, when "tap to continue" appears. That flag must be present, because both Init and
 * DoTweens unbox it.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using midavik;

public class EndGameScreenController : SimpleScreen {

    #region const
    /// <summary>
    /// Quoted task names passed to getSubset; getStatsName maps the same names to titles, so adding
    /// a statistic needs an entry in both.
    /// </summary>
    private const string SUBSET = "\"combo_multiplier\",\"combo_score\",\"crystals_collected\",\"humans_rescued\",\"hybrids_disabled\",\"objects_destroyed_total\",\"perfect_sectors_total\",\"revives_mission\",\"stars_total\"";
    #endregion

    #region private
    private SoundController _music;
    #endregion

    #region api
    private static Dictionary<string, int> bhi;
    public override void Init(GameObject view, ScreenData data) {
        base.Init(view, data);
        
        string _res = "MainWelririx/img"+Garravel.UIResourcesQualityController.Instance.CurrentLevelPostfix;
        view.transform.FindChild("BG").GetComponent<UITexture>().mainTexture = Resources.Load(_res+"/BG-Credits-Endscreen") as Texture2D;


        Facade.InstanceFacade.StopMusic();
        _music = Facade.PlaySound(new PlaySoundDescription("portal_helpscreen_music_wav", new FPlaySoundDescription("main.music", int.MaxValue)));

        // With the flag set, tapping can leave at once; otherwise DoTweens adds the handler at the
        // end.
        if((bool)data.data["skipEndGameScreen"]) {
            var _go = UIEventListener.Get(gameObject);
            _go.onClick += onClickBack;
        }
        StartCoroutine(DoTweens());
    }

    private void StartCredits() {
        string[] _credits = Localization.Get("credits").Split(","[0]);
        new System.Random().Shuffle<string>(_credits);
        StringBuilder _sb = new StringBuilder();
        foreach (string _line in _credits)
        {
            _sb.Append(_line).Append("\n");
        }
        _sb.Append("\n\n").Append(Localization.Get("callezo_credits"));

        UILabel _label = transform.FindChild("Names").GetComponent<UILabel>();
        _label.text = _sb.ToString().ToUpper();
        _label.Update();
        
        // Scrolls once over 60 seconds, with no loop.
        TweenPosition.Begin(_label.gameObject, 60, new Vector3(0, 900 + _label.height, 0));
    }


    private IEnumerator DoTweens() {

        GameObject _s1 = transform.FindChild("S1").gameObject;
        GameObject _s2 = transform.FindChild("S2").gameObject;
        GameObject _s3 = transform.FindChild("S3").gameObject;
        GameObject _s4 = transform.FindChild("S4").gameObject;
        GameObject _s5 = transform.FindChild("S5").gameObject;
        TweenAlpha _va;
        TweenScale _scale;
        TweenPosition _pos;

        _va = TweenAlpha.Begin(_s1, 2, 1);
        _va.method = UITweener.Method.EaseOut;
        _pos = TweenPosition.Begin(_s1, 2, _s1.transform.localPosition);
        _pos.from = _s1.transform.localPosition - new Vector3(0, 100, 0);
        _pos.method = UITweener.Method.EaseOut;

        // S1 stays for 14 seconds after its fade-in starts, then fades out.
        yield return new WaitForSeconds(14);
        _va = TweenAlpha.Begin(_s1, 2, 0);
        _va.method = UITweener.Method.EaseOut;
        
        yield return new WaitForSeconds(2.5f);

        _va = TweenAlpha.Begin(_s2, 2, 1);
        _va.method = UITweener.Method.EaseOut;
        _pos = TweenPosition.Begin(_s2, 2, _s2.transform.localPosition);
        _pos.from = _s1.transform.localPosition - new Vector3(0, 100, 0);
        _pos.method = UITweener.Method.EaseOut;

        yield return new WaitForSeconds(11);
        _va = TweenAlpha.Begin(_s2, 2, 0);
        
        yield return new WaitForSeconds(2.25f);

        _va = TweenAlpha.Begin(_s3, 1, 1);

        // The credits start scrolling while S3 is showing.
        StartCredits();

        yield return new WaitForSeconds(3);
        _va = TweenAlpha.Begin(_s3, 1, 0);

        yield return new WaitForSeconds(4);
        // Statistics start 4 seconds after S3 begins fading; S4 follows 54 seconds later.
        StartCoroutine("DoStats");
        

        yield return new WaitForSeconds(54);

        _va = TweenAlpha.Begin(_s4, 0.3f, 1);
        _scale = TweenScale.Begin(_s4, 1.5f, Vector3.one);

        yield return new WaitForSeconds(6);
        _va = TweenAlpha.Begin(_s4, 0.3f, 0);
        yield return new WaitForSeconds(0.4f);
        _va = TweenAlpha.Begin(_s5, 0.3f, 1);
        _scale = TweenScale.Begin(_s5, 1.5f, Vector3.one);

        // The waits add up to about 107 seconds before the continue prompt is added.
        yield return new WaitForSeconds(10);
        _s5.GetComponent<UILabel>().text += "\n- TAP TO CONTINUE -"; 
        if(!(bool)data.data["skipEndGameScreen"]) {
            var _go = UIEventListener.Get(gameObject);
            _go.onClick += onClickBack;
        }
    }

    private IEnumerator DoStats() {
        GameObject _go = transform.FindChild("Statistic").gameObject;
        UILabel _title = transform.FindChild("Statistic/title").GetComponent<UILabel>();
        UILabel _value = transform.FindChild("Statistic/value").GetComponent<UILabel>();
        DataTable _table = SQLite.Instance.Statistics.getSubset(SUBSET);
        int index = 0;
        int side = 1;
        // Each row takes 5 seconds: it slides in over 0.4 seconds, stays 3 seconds, and then the
        // tween is reversed with 2 seconds to leave.
        foreach(DataRow row in _table.Rows) {
            _title.text = getStatsName((row["task"] as string));

            // Cast to object so ToString works whatever type the value column holds.
            _value.text = ((object)row["value"]).ToString();
            // Even rows come in on the right at x 650 from 1350; odd rows come in on the left at
            // -650 from -1350.
            side = ((index%2)==0)?1:-1;

            // Integer Range gives a y from -470 to 579.
            float _y = UnityEngine.Random.Range(-470, 580);
            TweenPosition _tween = TweenPosition.Begin(_go, 0.4f, new Vector3(side*650, _y, 0));
            _tween.method = UITweener.Method.EaseOut;
            _tween.from = new Vector3(side*1350, _y, 0);

            yield return new WaitForSeconds(3);
            _tween.PlayReverse();
            yield return new WaitForSeconds(2);

            index++;
        }
    }

    public void onClickBack(GameObject go) {
        if(isLocked) {
            return;
        }
        // Fades the end-game music, restarts the main music and locks the screen so repeated taps
        // do nothing.
        _music.fadeOut(2);
        _music = null;
        Facade.InstanceFacade.StartMusic(false);
        transitTo(new ScreenData(Screens.MAIN_START_SCREEN));
        isLocked = true;
    }

    public override void Clean() {
        // Removes the tap handler, whichever point it was added at.
        UIEventListener _listener = UIEventListener.Get(gameObject);
        _listener.onClick -= onClickBack;
        base.Clean();
    }

    #endregion
    
    #region internal

    private string getStatsName(string str) {
        switch(str){
            case "combo_multiplier":
                return "HIGHEST COMBO MULTIPLIER";
            case "combo_score":
                return "HIGHEST COMBO SCORE";
            case "crystals_collected":
                return "CRYSTALS FOUND";
            case "humans_rescued":   
                return "HUMANS RESCUED"; 
            case "hybrids_disabled":
                return "HYBRIDS DISABLED";
            case "objects_destroyed_total":
                return "OBJECTS DESTROYED";
            case "perfect_sectors_total":
                return "PERFECT SECTORS";
            case "revives_mission":
                return "NR OF REVIVES";
            case "stars_total":
                return "TOTAL STARS";
            // Unlisted task names get an empty title.
            default:
                return string.Empty;
        }
    }

    #endregion
}
