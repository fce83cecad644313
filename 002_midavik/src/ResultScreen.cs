/*
 * Groups references for the result screen as public serialized fields. They cover labels for
 * totals, the mission title, statistics and scores, star sprites with their thresholds, record and
 * achievement badges, and objects for the crystal and star animations. The class defines no
 * methods; it only holds these references.
 */
using UnityEngine;

public class ResultScreen : MonoBehaviour
{
    public UITexture background;
    public UIButton back_btn;
    public UIButton ok_btn;

    public UILabel crystalsTotalTopLeft;
    public UILabel starsTotalTopRight;

    public UILabel missionTitle;

    public UIWidget result_container;
    public UIWidget[] blocks;

    public UISprite[] star_filled;
    public UISprite[] star_filling;
    public UISprite[] star;
    public UILabel[] star_threshold;

    public UISprite newStars;
    public UILabel newStars_label;

    public UILabel comboPointsTotal;
    public UILabel highestMultiplier;
    public UILabel rescudeHumans;
    public UILabel killedHybrids;
    public UILabel collectedLoots;
    public UILabel collectedCrystals;

    public UISprite[] statistics;

    public UILabel score;
    public UILabel bestScore;
    public UISprite newRecord;
    public UILabel newRecord_value;

    public UISprite achievements;
    public UILabel achievements_lable;

    public UISprite aniCrystal;
    public UISprite aniStar;
    public GameObject aniCrystalFrom;
    public GameObject aniCrystalTo;
    public GameObject[] block3tweens;
    public FlashEffectAnimation crystalEffect;
}
