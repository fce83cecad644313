/*
 * Drives one row of the achievement list. Configure reads the player's statistic for the
 * achievement, turns it into a 0–1 progress ratio and picks one of three looks: in progress,
 * collectable or complete. Each look is set through small toggle helpers that activate exactly one
 * sprite of a set. The _id and gid fields saved by Configure let the screen controller later
 * reward the row and fetch the next achievement of the same group. SetupTooltips is separate and
 * appends this row's four tooltip triggers to a shared controller.
 */
using UnityEngine;
using midavik;

public class AchievementGridRowData : MonoBehaviour {
	
	public enum State
	{
		InProgress, Collectable, Complete
	}

	public enum IconStyle
	{
		Grey, Silver, Gold
	}
	
	/// <summary>
	/// Saved by Configure; the screen passes it to the reward call when this row's collect button
	/// is pressed.
	/// </summary>
	public string _id;
	/// <summary>
	/// Group id saved by Configure; used to look up the group's current achievement when the row is
	/// refreshed after collecting.
	/// </summary>
	public int gid;
	
	public UISprite IconGrey;
	public UISprite IconSilver;
	public UISprite IconGold;
	
	public UISprite BGNormal;
	public UISprite BGHighlight;
	public UISprite BGComplete;
	
	public UISprite Checkmark;
	
	public UIButton ButtonCollect;
	
	public UISprite CrystalIcon;
	public UILabel CrystalText;
	
	public UILabel TitleText;
	public UILabel SubtitleText;
	public UILabel CompletedText;
	
	public UISprite Flasher;
	
	public UIProgressBar Progressbar;
	public UISprite ProgressbarBackground;
	public UISprite ProgressbarBar;
	public UILabel ProgressbarText;
	
	/// <summary>
	/// Appends four tooltip triggers to ctrl.triggers, passed by ref so the controller's own field
	/// is updated; nothing checks for earlier entries, so repeated calls add them again.
	/// </summary>
	public void SetupTooltips(ToolTipController ctrl)
	{		
		ToolTipElm tte = new ToolTipElm();
		tte.position = new Vector3(-580,-41,0);
		tte.locale = "goal_progress";
		tte.target = Progressbar.gameObject;
		tte.reparent = true;
		Garravel.ArrayWrapper.Add(ref ctrl.triggers, tte);
		
		tte = new ToolTipElm();
		tte.position = new Vector3(-407,-10,0);
		tte.target = CrystalIcon.gameObject;
		tte.locale = "goal_reward";
		tte.reparent = true;
		Garravel.ArrayWrapper.Add(ref ctrl.triggers, tte);
		
		tte = new ToolTipElm();
		tte.position = new Vector3(-414,-5,0);
		tte.locale = "goal_info";
		tte.target = CompletedText.gameObject;
		tte.reparent = true;
		Garravel.ArrayWrapper.Add(ref ctrl.triggers, tte);
		
		tte = new ToolTipElm();
		tte.position = new Vector3(-306,-25,0);
		tte.locale = "goal_collect";
		tte.target = ButtonCollect.gameObject;
		tte.reparent = true;
		Garravel.ArrayWrapper.Add(ref ctrl.triggers, tte);
	}
	
	public void SetBG(State state)
	{
		// Exactly one background is active for any state, since the three comparisons are mutually
		// exclusive.
		BGNormal.gameObject.SetActive( state == State.InProgress );
		BGHighlight.gameObject.SetActive( state == State.Collectable );
		BGComplete.gameObject.SetActive( state == State.Complete );
	}
	
	public void SetIcon(IconStyle iconstyle)
	{
		IconGrey.gameObject.SetActive( iconstyle == IconStyle.Grey );
		IconSilver.gameObject.SetActive( iconstyle == IconStyle.Silver );
		IconGold.gameObject.SetActive( iconstyle == IconStyle.Gold );
	}
	
	public void ShowProgress()
	{
		Progressbar.gameObject.SetActive(true);
	}
	
	public void HideProgress()
	{
		Progressbar.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// With hideProgress the bar graphics are hidden and only the raw value is shown, e.g. "42".
	/// Otherwise the bar gets progress and the label reads value/target, e.g. "42/50". In the
	/// hidden case Progressbar.value is left as it was.
	/// </summary>
	public void SetProgress(int value, int target, float progress, bool hideProgress)
	{
		if (hideProgress == true)
		{
			ProgressbarBackground.gameObject.SetActive(false);
			ProgressbarBar.gameObject.SetActive(false);
			ProgressbarText.text = string.Format("{0}", value);
		}
		else
		{
			ProgressbarBackground.gameObject.SetActive(true);
			ProgressbarBar.gameObject.SetActive(true);
			Progressbar.value = progress;
			ProgressbarText.text = string.Format("{0}/{1}", value, target);
		}
	}
	
	public void SetCrystals(int amount, bool hide = false)
	{
		CrystalIcon.gameObject.SetActive(!hide);
		CrystalText.gameObject.SetActive(!hide);
		// The text is written even when hidden, so the label always holds "{amount}x";
		// onSpawnCrystal in the screen controller parses that format back.
		CrystalText.text = string.Format("{0}x", amount);
	}
	
	public void ShowCollectButton(bool show)
	{
		ButtonCollect.gameObject.SetActive(show);
	}
	
	public void SetTextColors(Color color)
	{
		TitleText.color = color;
		SubtitleText.color = color;
		CrystalText.color = color;		
	}
	
	public void Configure(FacadeDataWrapper _data, Achievement achievement)
	{
		User _user = _data.User;
		this._id = achievement._id;
		this.gid = achievement.group_id;
		
		TitleText.text = achievement.title.ToUpper();
		SubtitleText.text = achievement.description;
		
		
		// An empty or "0" map id is replaced with the literal string "NULL" before the statistics
		// lookup.
		string mapid = string.IsNullOrEmpty(achievement.map_id) || (achievement.map_id == "0") ? "NULL" : achievement.map_id;		
		int value = _data.dataProvider.Statistics.GetValue(achievement.task_type, mapid, _user._id);
		int target = achievement.target;
		// Progress is measured from offset: value 30, offset 10, target 60 gives
		// (30-10)/(60-10)=0.4. A value below offset counts as 0, a target equal to offset uses a
		// divisor of 1, and the result is capped at 1.
		float progress = Mathf.Min(1.0f, (float)Mathf.Max(value - achievement.offset, 0) / Mathf.Max(achievement.target - achievement.offset, 1));
		// Only the first achievement of a group (group_order 1) shows a grey icon while in
		// progress; later ones show silver.
		bool isProgression = (achievement.group_order == 1) ? true : false;
		
		
		//Processing the achievement row
		if (achievement.complete > 0)
		{
			// Collected: gold icon, completed text, no reward or button. The bar stays visible
			// unless hide_progress_after_completion is set, and shows only the value.
			if (achievement.collected > 0)
			{
				SetTextColors(Color.white);
				SetBG(State.Complete);
				SetIcon(IconStyle.Gold);
				Checkmark.gameObject.SetActive(false);
				SetCrystals(0, true);
				CompletedText.gameObject.SetActive(true);
				ShowCollectButton(false);
				
				if (achievement.hide_progress_after_completion > 0)
				{
					HideProgress();
				}
				else
				{
					ShowProgress();
				}
				
				SetProgress(value, target, progress, true);
				
				
			}
			else
			{
				// Complete but not yet collected: highlighted background and the collect button,
				// with the reward crystals still shown.
				SetTextColors(Color.white);
				SetBG(State.Collectable);
				SetIcon(IconStyle.Silver);
				Checkmark.gameObject.SetActive(false);
				SetCrystals(achievement.reward_crystals);
				CompletedText.gameObject.SetActive(false);
				ShowCollectButton(true);
				ShowProgress();
				SetProgress(value, target, progress, false);
			}
		}
		else
		{
			// Not complete: dimmed text colour and in-progress background; the collect button
			// stays hidden.
			SetTextColors(ColorFromHex.HexToColor("868d93"));
			SetBG(State.InProgress);
			SetIcon( isProgression ? IconStyle.Grey : IconStyle.Silver );
			Checkmark.gameObject.SetActive(false);
			SetCrystals(achievement.reward_crystals);
			CompletedText.gameObject.SetActive(false);
			ShowCollectButton(false);
			ShowProgress();
			SetProgress(value, target, progress, false);
		}
	}
}
