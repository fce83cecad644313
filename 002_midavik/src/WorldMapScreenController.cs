/*
 * Builds the world map screen and routes taps out of it. Awake caches the data facade, user and
 * sector prefab, so it must run before Init. Init wires the back button, then adds one prefab
 * entry per sector: open sectors get onClickSector and are stored in _sectors under their id, and
 * locked ones get onLocked. The shared _locked flag lets only one transition start. Clean detaches
 * every handler Init added.
 */
using System.Collections;
using System.Collections.Generic;
using midavik;
using UnityEngine;

/// <summary>
/// The world map: one entry per sector, in sector order, showing the stars won in it. A sector
/// opens once the player's best stars over all maps reach its rank requirement; tapping an open
/// sector goes to its map screen, tapping a locked one plays the locked sound.
/// </summary>
public class WorldMapScreenController : SimpleScreen
{
	private UIButton _btnBack;
	private List<UIButton> _btns;
	private FacadeDataWrapper _data;
	private User _user;
	private GameObject _sectorPrefab;
	private Dictionary<string, Sector> _sectors;
	private bool _locked;

	void Awake()
	{
		_data = Facade.InstanceFacade.data;
		_user = _data.User;
		_btns = new List<UIButton>();
		_sectors = new Dictionary<string, Sector>();
		_sectorPrefab = Facade.prefabFactory.GetPrototype("MainWelririx/Screens/sub_elements/Sector") as GameObject;
	}

	public override void Init(GameObject view, ScreenData data)
	{
		base.Init(view, data);

		_btnBack = view.transform.FindChild("Back").GetComponent<UIButton>();
		EventDelegate.Add(_btnBack.onClick, onClickBack);

		int totalStars = _data.dataProvider.Rounds.bestResultInSum(_user._id, "stars");
		// The maximum counts three stars per story map, so ten story maps show a total of x/30.
		view.transform.FindChild("Stars_total/Stars").GetComponent<UILabel>().text = totalStars + "/" + (_data.dataProvider.Maps.numRows("type", "story") * 3);

		Transform container = view.transform.FindChild("Sectors");
		List<Sector> sectors = _data.dataProvider.Sectors.getAll();
		sectors.Sort((Sector a, Sector b) => a.order.CompareTo(b.order));

		foreach (Sector sector in sectors)
		{
			GameObject entry = NGUITools.AddChild(container.gameObject, _sectorPrefab);
			// The entry is named by sector id because onClickSector finds the tapped sector
			// through UIButton.current.name.
			entry.name = sector._id;
			entry.transform.FindChild("Name").GetComponent<UILabel>().text = sector.name.ToUpper();

			int maps = _data.dataProvider.Maps.getBySectorId(sector._id).Count;
			int stars = _data.dataProvider.Sectors.getTotalStarsOnSector(sector._id);
			entry.transform.FindChild("Stars").GetComponent<UILabel>().text = stars + "/" + (maps * 3);

			// Opening uses the star total over all maps, not this sector's stars: with 12 in
			// total, a requirement of 15 stays locked and a requirement of 12 opens.
			bool open = totalStars >= sector.rank_requirement;
			entry.transform.FindChild("Lock").gameObject.SetActive(!open);

			UIButton btn = entry.GetComponent<UIButton>();
			if (open)
			{
				EventDelegate.Add(btn.onClick, onClickSector);
				_sectors[sector._id] = sector;
			}
			else
			{
				EventDelegate.Add(btn.onClick, onLocked);
			}
			_btns.Add(btn);
		}
	}

	private void onClickSector()
	{
		if (_locked)
		{
			return;
		}
		// The flag is never reset on this screen, so after the first accepted tap any further
		// sector or back taps are ignored.
		_locked = true;

		Facade.PlaySound(new PlaySoundDescription("Button-Normal", new FPlaySoundDescription("main.sfx", 1)));
		Hashtable data = new Hashtable();
		data["choosenSector"] = _sectors[UIButton.current.name];
		transitTo(new ScreenData(Screens.MAP, data));
	}

	private void onLocked()
	{
		Facade.PlaySound(new PlaySoundDescription("Locked", new FPlaySoundDescription("main.sfx", 1)));
	}

	private void onClickBack()
	{
		if (_locked)
		{
			return;
		}
		_locked = true;

		Facade.PlaySound(new PlaySoundDescription("Button-Back", new FPlaySoundDescription("main.sfx", 1)));
		transitTo(new ScreenData(Screens.MAIN_START_SCREEN));
	}

	public override void Clean()
	{
		if (_btnBack != null)
		{
			EventDelegate.Remove(_btnBack.onClick, onClickBack);
		}
		foreach (UIButton btn in _btns)
		{
			// Each button got only one of the two handlers, so removing both covers either case.
			EventDelegate.Remove(btn.onClick, onClickSector);
			EventDelegate.Remove(btn.onClick, onLocked);
		}
		_btns.Clear();
		_btnBack = null;

		base.Clean();
	}
}
