/*
 * NGUI health widget that finds its labels and sprites among its children by name, starts hidden
 * with no avatar or stars, and then shows health and shield as text and fill bars. Hide and Show
 * set every child GameObject inactive or active and remember the state in _isShown, so a repeated
 * call is skipped. InitHealhBar chooses the avatar sprite and star sprites for a type and a star
 * count.
 */
using UnityEngine;

public class RemoteHealthBar : IRemoteHealthBar
{
    private UILabel _health;
    private UILabel _shield;
    private UISprite _avatar_01;
    private UISprite _avatar_02;
    private UISprite _avatar_03;
    private UISprite _star_01;
    private UISprite _star_02;
    private UISprite _star_3a;
    private UISprite _star_3b;
    private UISprite _shieldSprite;
    private UISprite _normalSprite;
    private UISprite _healthBar;
    private UISprite _shieldBar;


    /// <summary>
    /// Null until a Hide or Show call runs with at least one child, because the state is written
    /// inside the child loop; until then every call goes through.
    /// </summary>
    private bool? _isShown;

    private int _currentAmountOfShield;

    private void Awake()
    {
        Debug.Log("AWAKE");
        Init();
    }

    /// <summary>
    /// The shield value from the last UpdateHealthBar call, or 0 before any call.
    /// </summary>
    public override int countShield()
    {
        return _currentAmountOfShield;
    }

    void Init()
    {
        // Each named child must exist, since the Transform that FindChild returns is used straight
        // away.
        _health = transform.FindChild("Label_health").gameObject.GetComponent<UILabel>();
        _shield = transform.FindChild("Label_shield").gameObject.GetComponent<UILabel>();
        _avatar_01 = transform.FindChild("avatar_01").gameObject.GetComponent<UISprite>();
        _avatar_02 = transform.FindChild("avatar_02").gameObject.GetComponent<UISprite>();
        _avatar_03 = transform.FindChild("avatar_03").gameObject.GetComponent<UISprite>();
        _star_01 = transform.FindChild("star_1").gameObject.GetComponent<UISprite>();
        _star_02 = transform.FindChild("star_2").gameObject.GetComponent<UISprite>();

        _star_3a = transform.FindChild("star_3a").gameObject.GetComponent<UISprite>();
        _star_3b = transform.FindChild("star_3b").gameObject.GetComponent<UISprite>();

        _shieldSprite = transform.FindChild("bck_Shield").gameObject.GetComponent<UISprite>();
        _normalSprite = transform.FindChild("bck").gameObject.GetComponent<UISprite>();
        _healthBar = transform.FindChild("bar_health").gameObject.GetComponent<UISprite>();
        _shieldBar = transform.FindChild("bar_Shield").gameObject.GetComponent<UISprite>();

        Hide();
        InitHealhBar(HybridType.NONE, 0);
    }

    public override void Hide()
    {
        if (_isShown.HasValue && false == _isShown.Value)
        {
            return;
        }
        if (transform)
        {
            foreach (Transform item in transform)
            {
                if (item.gameObject != null)
                {
					item.gameObject.SetActive(false);
                }
                _isShown = false;
            }
        }
    }

	public override void Show()
	{
		if (_isShown.HasValue && true == _isShown.Value)
		{
			return;
		}
		foreach (Transform item in transform)
		{
			if (item.gameObject != null)
			{
				item.gameObject.SetActive(true);
			}
			_isShown = true;
		}
	}

    public void InitHealhBar(HybridType hybridType, int starCount)
    {
        switch (hybridType)
        {
            case HybridType.SCOUT:
                _avatar_01.enabled = true;
                _avatar_02.enabled = false;
                _avatar_03.enabled = false;
                break;
            case HybridType.DESTROYER:
                _avatar_01.enabled = false;
                _avatar_02.enabled = false;
                _avatar_03.enabled = true;
                break;
            case HybridType.TROOPER:
                _avatar_01.enabled = false;
                _avatar_02.enabled = true;
                _avatar_03.enabled = false;
                break;
            case HybridType.NONE:
                _avatar_01.enabled = false;
                _avatar_02.enabled = false;
                _avatar_03.enabled = false;
                break;
        }
        // Three stars reuse star_1 and add star_3a and star_3b; a count outside 0 to 3 leaves the
        // star sprites as they were.
        switch (starCount)
        {
            case 0:
                _star_01.enabled = false;
                _star_02.enabled = false;

                _star_3a.enabled = false;
                _star_3b.enabled = false;
                break;

            case 1:
                _star_01.enabled = true;
                _star_02.enabled = false;

                _star_3a.enabled = false;
                _star_3b.enabled = false;
                break;

            case 2:
                _star_01.enabled = false;
                _star_02.enabled = true;

                _star_3a.enabled = false;
                _star_3b.enabled = false;
                break;

            case 3:
                _star_01.enabled = true;
                _star_02.enabled = false;

                _star_3a.enabled = true;
                _star_3b.enabled = true;
                break;
        }
    }

	public override void UpdateHealthBar(int currentHealth, int maxHealth, int currentShield, int maxShield, bool isDrained)
    {
		_health.text = TextTool.keepDotFormat(currentHealth);
		_shield.text = TextTool.keepDotFormat(currentShield);

        // Integer math truncates to a whole percent first: 37 of 120 gives 3700 / 120 = 30, so the
        // fill is 0.30.
        _healthBar.fillAmount = ((currentHealth *100 / maxHealth)/100f);
        // A max shield of 0 leaves the shield bar empty instead of dividing by zero.
        if (maxShield != 0)
        {
            _shieldBar.fillAmount = (currentShield * 100 / maxShield) / 100f;
        }
        else
        {
            _shieldBar.fillAmount = 0;
        }
        _currentAmountOfShield = currentShield;
        // Below one shield point, the shield bar, its background and its label are hidden and the
        // plain background shows; otherwise the reverse.
        if (currentShield < 1)
        {
            _shieldBar.enabled = false;
            _shieldSprite.enabled = false;
            _normalSprite.enabled = true;
            _shield.enabled = false;
			return;
        }
        else
        {
            _shieldBar.enabled = true;
            _shieldSprite.enabled = true;
            _normalSprite.enabled = false;
            _shield.enabled = true;
			return;
        }
    }
}
