/*
 * Shows the post-round results screen as a chain of animations. Init reads the newest round, the
 * best earlier rounds and the map, fills the labels and starts FirstAniBlock. When that finishes,
 * the score count starts in Update, which also fills the stars. Once the count reaches the round
 * score, Update starts SecondAniBlock, whose crystal step leads through onFinishedCrystalAnim to
 * ThirdAniBlock. A tap anywhere sets _skipped, and from then on the same chain runs to its end at
 * once. The OK button then routes to the next screen.
 */
using UnityEngine;
using System;
using System.Collections;
using midavik;
using System.Collections.Generic;
using System.Globalization;
using Garravel;

public class ResultScreenController : SimpleScreen
{
    /// <summary>
    /// Seconds the score counter takes to climb from zero to the round score.
    /// </summary>
    private const float ANI_TOTAL_DURATION = 3.0f;

    private float          _time;
    private int            _currStar;
    /// <summary>
    /// Scores for one, two and three stars, indexed by _currStar.
    /// </summary>
    private int[]          _threholds;

    private ResultScreen          _elm;
    /// <summary>
    /// _result is the newest round; _bestScore and _bestStars are the best rounds on this map
    /// played before it, used for comparison.
    /// </summary>
    private Round                 _result, _bestScore, _bestStars;
    /// <summary>
    /// Sector star total as it stood before this round's gain; each finished flying-star tween adds
    /// one.
    /// </summary>
    private int                   _baseStars;
    private midavik.Map                 _map;
    private int                   _collectedStars;
    private List<Achievement>     _achievements;
    private UIButton              _btnOk;
    private bool                  _animating;
    private NumberFormatInfo      _nfi;
    private User                  _user;
    private SoundController       _scoreLoop;

    /// <summary>
    /// Set by a tap on the screen; after that, waits, sounds and tween durations are skipped.
    /// </summary>
    private bool                  _skipped;

    public override void Init(GameObject view, ScreenData data)
    {
        base.Init(view, data);

        // A fixed en-US format with comma grouping, so "n0" renders 12345 as 12,345 whatever the
        // device culture.
        _nfi = new CultureInfo("en-US", false).NumberFormat;
        _nfi.NumberGroupSeparator = ",";

        _elm       = GetComponent<ResultScreen>();
        _user      = SQLite.Instance.Users.getUser();

        IDataProvider provider = SQLite.Instance;
        // Read from the cached screen data under the same key string as
        // ScreenDataNames.CHOSEN_SECTOR.
        Sector        curSector = Facade.InstanceFacade.data.cachedScreenData.data["choosenSector"] as Sector;

        string                  prefix = "MainWelririx/img" + UIResourcesQualityController.Instance.CurrentLevelPostfix;
        string                  postfix;

        // The background is picked by sector order in bands of three: below 4 uses 01, below 7
        // uses 02, below 10 uses 03 and the rest use 04. Order 5, for example, loads
        // BG-Preloader-02.
        if (curSector.order < 4)
        {
            postfix    = "/BG-Preloader-01";
        }
        else if (curSector.order < 7)
        {
            postfix    = "/BG-Preloader-02";
        }
        else if (curSector.order < 10)
        {
            postfix    = "/BG-Preloader-03";
        }
        else
        {
            postfix    = "/BG-Preloader-04";
        }

        _elm.background.mainTexture = Resources.Load(prefix + postfix) as Texture2D;

        // Take the newest result
        _result             = provider.Rounds.getLastPlayed();

        _map                = provider.Maps.getByMapId(_result.map_id);
        _bestStars          = provider.Rounds.getBestStarsBefore(_map._id, _result.id);
        _bestScore          = provider.Rounds.getBestBefore(_map._id, _result.id);

        // This must see the raw earlier best before the clamp below: with a negative best and at
        // least one star, a map whose order is a multiple of 5 queues the sector-completed
        // narrator line.
        if (_bestScore.score < 0 && _result.stars > 0)
        {
            if (_map.order % 5 == 0)
            {
                NarratorController.NEXT_MESSAGE    = NarratorController.GetRandomSound(
                    NarratorController.SECTOR_COMPLETED
                );
            }
        }

        _bestScore.score    = _bestScore.score < 0 ? 0 : _bestScore.score;

        _threholds          = new int[] { _map.threshold_1star, _map.threshold_2star, _map.threshold_3star };
        _collectedStars     = provider.Rounds.bestResultInSum(_user._id, "stars");

        // Denominators for the rescued and killed counters. Humans stay 0 when there are no
        // statistics.
        int       robotSum  = GameGlobalVariables.LevelStats.MAX_ROBOT_NUMBER;
        int       humansSum = 0;

        if (JSCallControl.statistics != null)
        {
            humansSum      = JSCallControl.statistics.levelRelatedStatistics.humans_present;
        }

        for (int i = 0; i < 3; i++)
        {
            _elm.star_threshold[i].text = _threholds[i].ToString();
        }

        _elm.missionTitle.text     = _map.title.ToUpper();
        // Starts the sector counter from the pre-round total. With 40 collected, 3 stars now and 1
        // before, it starts at 38, and the flying stars for stars 2 and 3 bring it back to 40.
        _baseStars                 = _result.stars > _bestStars.stars ? _collectedStars - (_result.stars - _bestStars.stars) : _collectedStars;

        updateSectorStars(_baseStars);
        // The crystal counter likewise starts at the balance minus this round's crystals, and
        // onDestroyCrystal adds each one back as it lands.
        updateUserCrystals(_result.crystals > 0 ? _user.crystals - _result.crystals : _user.crystals);

        _elm.comboPointsTotal.text = _result.combo.ToString();
        _elm.highestMultiplier.text = "x" + _result.multiplier;
        _elm.collectedLoots.text   = _result.loot.ToString();
        _elm.rescudeHumans.text    = _result.humans + "/" + humansSum;
        _elm.killedHybrids.text    = _result.hybrids + "/" + robotSum;
        _elm.collectedCrystals.text = "0";

        _elm.score.text             = "0 kWh";
        _elm.bestScore.text         = _bestScore.score.ToString("n0", _nfi) + " kWh";

        _time                       = 0;
        _currStar                   = 0;
        _animating                  = false;

        // Shifts the flying star's target for screens whose half width is not 1024. A width of
        // 2560 gives (1280 - 1024) / 2 = 128 to the right.
        int offset  = (Facade.NGUIScreenWidth / 2 - 1024) / 2;
        if (offset != 0)
        {
            TweenPosition pos = _elm.aniStar.GetComponent<TweenPosition>();
            Vector3       v   = pos.to;

            v.x              += offset;
            pos.to            = v;
        }

        _btnOk      = _elm.ok_btn;

        EventDelegate.Add(_btnOk.onClick, onClick);

        // A tap anywhere skips the animations; the handler removes itself after the first tap.
        UIEventListener.Get(gameObject).onClick += OnCancelAnimation;

        // Fetched now so that ThirdAniBlock knows how many completed goals to announce.
        _achievements = provider.Achievements.getUnseenCompleted(_user._id);

        SQLite.Instance.syncDBs();

        StartCoroutine(FirstAniBlock());
    }

    /// <summary>
    /// Slides the first two blocks in with their first TweenPosition each. The score count starts
    /// only when the second block's tween ends. The order from GetComponents matters: index 0 is
    /// this entry slide and index 1 is the move SecondAniBlock uses.
    /// </summary>
    private IEnumerator FirstAniBlock()
    {

        if (!_skipped)
        {
            yield return new WaitForSeconds(0.25f);
        }

        TweenPosition[]     tweens;

        // Score frame
        tweens      = _elm.blocks[0].gameObject.GetComponents<TweenPosition>();
        enableTween(tweens[0]);
        tweens      = _elm.blocks[1].gameObject.GetComponents<TweenPosition>();
        enableTween(tweens[0]);

        tweens[0].AddOnFinished(onFirstFinished);
    }

    /// <summary>
    /// Unhooks itself so that a replay of the tween cannot restart counting, and turns on the
    /// Update counter. Unless skipped, it starts the count sound and keeps it in _scoreLoop so
    /// Update can stop it.
    /// </summary>
    private void onFirstFinished() 
    {
        _elm.blocks[1].gameObject.GetComponents<TweenPosition>()[0].RemoveOnFinished(new EventDelegate(onFirstFinished));
        _animating  = true;

        if (!_skipped)
        {
            _scoreLoop = Facade.PlaySound(
                new PlaySoundDescription("Score-Count", new FPlaySoundDescription("main.sfx", 1000))
            );
        }
    }

    /// <summary>
    /// Moves the first two blocks on with their second tween. If the round earned stars, it shows
    /// the crystal block with six popping elements and flying crystals; if not, it shows blocks[3].
    /// Both paths end in onFinishedCrystalAnim.
    /// </summary>
    private IEnumerator SecondAniBlock()
    {
        if (!_skipped)
        {
            yield return new WaitForSeconds(0.2f);
        }

        TweenPosition[]     tweens;

        // User progress
        tweens      = _elm.blocks[0].gameObject.GetComponents<TweenPosition>();
        enableTween(tweens[1]);
        tweens      = _elm.blocks[1].gameObject.GetComponents<TweenPosition>();
        enableTween(tweens[1]);

        if (!_skipped)
        {
            yield return new WaitForSeconds(tweens[1].duration);
        }

        // Crystals collected
        if (_result.stars > 0)
        {
            _elm.blocks[2].gameObject.SetActive(true);
            if (!_skipped)
            {
                yield return new WaitForSeconds(0.3f);
            }

            TweenScale tween;

            // The six elements pop in 0.2 s apart, each scaled up from zero with a bounce; when
            // skipped, they all appear in the same frame.
            for (int i = 0; i < 6; i++)
            {
                tween           = TweenScale.Begin(_elm.block3tweens[i], 0.4f, Vector3.one);
                tween.from      = Vector3.zero;
                tween.method    = UITweener.Method.BounceIn;
                _elm.block3tweens[i].gameObject.SetActive(true);
                enableTween(tween);

                if (!_skipped)
                {
                    Facade.PlaySound(
                        new PlaySoundDescription("objectives", new FPlaySoundDescription("main.sfx", 1))
                    );

                    yield return new WaitForSeconds(0.2f);
                }
            }

            // Crystals fly only when some were earned and the screen is not skipped; otherwise the
            // chain goes straight on to the last block.
            if (_result.crystals > 0 && !_skipped)
            {
                StartCoroutine(
                    PortalHelpers.SpawnCrystalAnimation(_elm.aniCrystal.gameObject,
                                                        gameObject,
                                                        _elm.aniCrystalFrom,
                                                        _elm.aniCrystalTo,
                                                        _result.crystals,
                                                        onSpawnCrystal,
                                                        onDestroyCrystal,
                                                        onFinishedCrystalAnim,
                                                        null,
                                                        _elm.crystalEffect
                ));
            }
            else
            {
                onFinishedCrystalAnim(null);
            }
        }
        else
        {
            _elm.blocks[3].gameObject.SetActive(true);
            if (!_skipped)
            {
                yield return new WaitForSeconds(0.4f);
            }

            onFinishedCrystalAnim(null);
        }
    }

    /// <summary>
    /// Adds each spawned crystal's value to the collected label by parsing its current text, so
    /// that text must stay a plain integer.
    /// </summary>
    private void onSpawnCrystal(GameObject crystal)
    {
        if (_skipped) return;

        CrystalData data = crystal.GetComponent<CrystalData>();
        _elm.collectedCrystals.text = string.Format("{0}",
                                                    Convert.ToInt32(_elm.collectedCrystals.text) + data.Value
        );
    }

    /// <summary>
    /// The value is passed negated, which updateUserCrystals reads as an increase of the shown
    /// balance.
    /// </summary>
    private void onDestroyCrystal(GameObject crystal)
    {
        if (_skipped) return;

        CrystalData data = crystal.GetComponent<CrystalData>();

        updateUserCrystals(-data.Value);
        Facade.PlaySound(
            new PlaySoundDescription("add-crystals", new FPlaySoundDescription("main.sfx", 1))
        );
    }

    private void onFinishedCrystalAnim(GameObject obj) 
    {
        StartCoroutine(ThirdAniBlock());
    }

    /// <summary>
    /// Announces the completed goals, if any, then restarts the music and slides in the OK button,
    /// which only becomes active here.
    /// </summary>
    private IEnumerator ThirdAniBlock()
    {
        // Achievements
        UITweener           tween;

        if (_achievements.Count > 0)
        {
            tween   = _elm.result_container.GetComponent<TweenPosition>();
            enableTween(tween);
            _elm.achievements_lable.GetComponent<UILabel>().text   = _achievements.Count + (_achievements.Count > 1 ? " GOALS COMPLETED" : " GOAL COMPLETED");

            _elm.achievements.alpha = 0;
            _elm.achievements.gameObject.SetActive(true);

            if (!_skipped)
            {
                yield return new WaitForSeconds(1.0f);
            }

            PortalHelpers.showAchievementPopups(this);
        }

        Facade.InstanceFacade.StartMusic(false);

        _elm.ok_btn.gameObject.SetActive(true);
        tween                   = _elm.ok_btn.GetComponent<TweenPosition>();
        enableTween(tween);
    }

    /// <summary>
    /// Runs the score count while _animating. The shown score is the result score times elapsed
    /// time over ANI_TOTAL_DURATION, so a 9000 score at 1.5 s shows 4,500. A skip jumps _time to
    /// the end, and the clamp covers frames that overshoot.
    /// </summary>
    private void Update()
    {
        if (_animating) 
        {
            _time += Time.smoothDeltaTime;
            if (_skipped)
            {
                _time   = ANI_TOTAL_DURATION;
            }

            int         score = (int)(_result.score * _time / ANI_TOTAL_DURATION);
            score             = score > _result.score ? _result.score : score;

            string      s     = score.ToString("n0", _nfi) + " kWh";

            _elm.score.text  = s;

            // The new-record badge shows only for a starred round that passes the earlier best;
            // the activeSelf check plays its sound once.
            if (score > _bestScore.score && _result.stars > 0)
            {
                if (!_elm.newRecord.gameObject.activeSelf)
                {
                    _elm.newRecord.gameObject.SetActive(true);
                    if (!_skipped)
                    {
                        Facade.PlaySound(new PlaySoundDescription("New-Record", new FPlaySoundDescription("main.sfx", 1)));
                    }
                }
            }

            if (_currStar < 3)
            {
                updateStar(score);
            }

            // Reaching the full score writes the exact figure, stops the count sound and starts
            // the next block. Clearing _animating keeps this from running twice.
            if (score >= _result.score)
            {
                _elm.score.text     = _result.score.ToString("n0", _nfi) + " kWh";
                _animating          = false;

                if (_scoreLoop != null)
                {
                    _scoreLoop.StopSound();
                }

                _scoreLoop          = null;

                StartCoroutine(SecondAniBlock());
            }
        }
    }

    /// <summary>
    /// Fills the current star by the progress between the previous threshold and its own; score is
    /// a float, so the ratio is not truncated. With thresholds 1000, 2000, 3000 and a score of 1500
    /// on the second star, the fill is 500 / 1000 = 0.5. On reaching a threshold it marks the star
    /// full and recurses with the same score, so one frame can complete several stars.
    /// </summary>
    private void updateStar(float score)
    {
        if (!_elm.star_filling[_currStar].gameObject.activeSelf)
        {
            _elm.star_filling[_currStar].gameObject.SetActive(true);
            if (!_skipped)
            {
                Facade.PlaySound(new PlaySoundDescription("Stars-Fill", new FPlaySoundDescription("main.sfx", 1)));
            }
        }

        if (score < _threholds[_currStar])
        {
            int start        = _currStar == 0 ? 0 : _threholds[_currStar - 1];
            _elm.star_filling[_currStar].fillAmount = (score - start) / (_threholds[_currStar] - start);
        }
        else
        {
            if (!_skipped)
            {
                Facade.PlaySound(new PlaySoundDescription("Score-Stars", new FPlaySoundDescription("main.sfx", 1)));
            }

            _elm.star_filled[_currStar].gameObject.SetActive(true);
            _elm.star[_currStar].gameObject.SetActive(true);
            _elm.star_filling[_currStar].fillAmount = 1;
            _elm.star_threshold[_currStar].gameObject.SetActive(false);

            _currStar ++;

            // Only stars above the earlier best get a flying copy and a counter increment. With an
            // earlier best of 1, stars 2 and 3 fly.
            int diff      = _currStar - _bestStars.stars;
            if (diff > 0)
            {
                // Fancy stars animation
                _elm.newStars_label.text    = "+" + _currStar + " STARS";

                // Raising the template's depth before each clone gives each later copy a higher
                // depth than the earlier ones.
                _elm.newStars.depth      += 2;
                _elm.newStars_label.depth+= 2;

                GameObject copy              = NGUITools.AddChild(
                    _elm.newStars.transform.parent.gameObject,
                    _elm.newStars.gameObject
                );

                copy.SetActive(true);

                GameObject aniCopy           = NGUITools.AddChild(
                    _elm.aniStar.transform.parent.gameObject,
                    _elm.aniStar.gameObject
                );

                aniCopy.transform.localScale = new Vector3(0.3f, 0.3f, 0.0f);

                TweenPosition  posTween      = aniCopy.GetComponent<TweenPosition>();
                posTween.AddOnFinished      (onStarTweenFinished);
                // The copy flies from the parent of the star just completed to the target adjusted
                // in Init.
                posTween.from                = _elm.star[_currStar - 1].transform.parent.localPosition;
                aniCopy.SetActive(true);
                enableTween(posTween);

                if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
                {
                    SA_Singleton<GooglePlayManager>.instance.IncrementAchievement("achievement_starseeker", 1);
                }
            }

            if (_currStar < 3)
            {
                updateStar(score);
            }
            else
            {
                if (!_skipped)
                {
                    Facade.PlaySound(new PlaySoundDescription("3-stars", new FPlaySoundDescription("main.sfx", 1)));
                }
            }
        }
    }

    /// <summary>
    /// Destroys the flying star whose tween just ended, taken from UITweener.current, and adds one
    /// to the sector counter.
    /// </summary>
    private void onStarTweenFinished()
    {
        TweenPosition tween = UITweener.current as TweenPosition;
        NGUITools.Destroy(tween.gameObject);

        updateSectorStars(_baseStars += 1);
    }

    private void updateSectorStars(int stars)
    {
        _elm.starsTotalTopRight.text = stars + "/150";
    }

    /// <summary>
    /// A non-negative argument is shown as the new balance, while a negative one adds its magnitude
    /// to the number already shown. With 120 shown, -5 gives 120 - (-5) = 125.
    /// </summary>
    private void updateUserCrystals(int crystals)
    {
        if (crystals < 0)
        {
            crystals                        = Convert.ToInt32(_elm.crystalsTotalTopLeft.text) - crystals;
        }

        _elm.crystalsTotalTopLeft.text       = crystals.ToString();
    }

    /// <summary>
    /// A press while the count runs jumps it to the end. Otherwise it routes: a starred round with
    /// loot found goes to the loot screen; a starred round on map order 50 goes to the end-game
    /// screen; every fifth map goes to the world map; any other map returns to its sector's map.
    /// </summary>
    public void onClick()
    {
        if (UIButton.current == _btnOk) 
        {
            if (_animating)
            {
                _time           = ANI_TOTAL_DURATION;
                return;
            }
            else
            {
                Facade.PlaySound(new PlaySoundDescription("Button-Call-1", new FPlaySoundDescription("main.sfx", 1)));
            }

            bool        endgame         = _map.order == 50 &&
                                          _result.stars > 0;
            // True when the map already had a starred round before this one; passed on under
            // skipEndGameScreen.
            bool        skipEndgame     = _bestStars.stars > 0;

            if (GameGlobalVariables.LevelStats.LOOT_FOUND > 0 && _result.stars > 0)
            {
                transitTo(new ScreenData(Screens.LOOT_SCREEN, 
                                         new Hashtable
                                         {
                                            { "endGameScreen", endgame },
                                            { "skipEndGameScreen", skipEndgame }
                                         }
                                         )
                );
            }
            else if (endgame)
            {
                transitTo(new ScreenData(Screens.ENDGAME_SCREEN,
                                         new Hashtable
                                         {
                                            { "skipEndGameScreen", skipEndgame }
                                         }
                                        )
                );
            }
            else if (_map.order % 5 == 0)
            {
                transitTo(new ScreenData(Screens.WORLD_MAP_SCREEN));
            }
            else
            {
                Hashtable data             = new Hashtable();
                data["choosenSector"]      = Facade.InstanceFacade.data.dataProvider.Sectors.getBySectorId(_result.sector_id);

                transitTo(new ScreenData(Screens.MAP, data));
            }
        }
    }

    /// <summary>
    /// Writes the final crystal figures directly, because the crystal callbacks stop updating them
    /// once skipped.
    /// </summary>
    private void OnCancelAnimation(GameObject go)
    {
        _skipped                             = true;
        _elm.crystalsTotalTopLeft.text       = _user.crystals.ToString();
        _elm.collectedCrystals.text          = _result.crystals.ToString();

        UIEventListener.Get(gameObject).onClick -= OnCancelAnimation;
    }

    /// <summary>
    /// In skip mode, tweens started here get no delay and no duration, so they end at once.
    /// </summary>
    private void enableTween(UITweener tween)
    {
        if (_skipped)
        {
            tween.duration      = 0f;
            tween.delay         = 0f;
        }

        tween.enabled           = true;
    }

    /// <summary>
    /// Unhooks both click handlers before dropping references, and stops the coroutines so no
    /// pending wait resumes against cleared fields.
    /// </summary>
    public override void Clean()
    {
        UIEventListener.Get(gameObject).onClick -= OnCancelAnimation;
        EventDelegate.Remove(_btnOk.onClick, onClick);

        _btnOk                  = null;
        _elm                    = null;
        _result                 = null;
        _bestScore              = null;
        _bestStars              = null;
        _map                    = null;
        _nfi                    = null;

        StopAllCoroutines();

        base.Clean();
    }
}
