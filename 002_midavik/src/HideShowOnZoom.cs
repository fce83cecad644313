/*
 * Slides an object between a visible and a hidden local position when the gameplay zoom changes,
 * based on whether it should appear on zoom in or on zoom out. OnEnable snaps the object to the
 * position that matches the global zoom flag and subscribes to both zoom events. Each event calls
 * Show or Hide, which schedule an eased position tween through the Scheduler under this instance's
 * tag, so pending moves can be cancelled. Subclasses can react through PrepareToShow and
 * PrepareToHide.
 */
using UnityEngine;
using Garravel;

public class HideShowOnZoom : MonoBehaviour {
	public enum VisibilityRequirement
	{
		ZoomIn = 0,
		ZoomOut = 1
	}

	private const float MOVE_IN_DELAY = 0.3f;

	private const float MOVE_OUT_DELAY = 0f;

	private const float MOVE_IN_DURATION = 0.3f;

	private const float MOVE_OUT_DURATION = 0.3f;

	public Vector2 positionVisible;

	public Vector2 positionHiden;

	public VisibilityRequirement visibilityRequirement;

	private bool visible;

	/// <summary>
	/// A new object is created for each instance, so this tag is unique to it when scheduling and
	/// unscheduling.
	/// </summary>
	private object myTag = new object();

	private bool ShouldBeVisible
	{
		get
		{
			bool zoomOn = GameGlobalVariables.MenuElements.ZOOM_IS_ON;
			// A ZoomOut object counts as visible while ZOOM_IS_ON is true, and a ZoomIn object
			// while it is false.
			return (visibilityRequirement != VisibilityRequirement.ZoomIn) ? zoomOn : (!zoomOn);
		}
	}

	protected virtual void PrepareToShow()
	{
	}

	protected virtual void PrepareToHide()
	{
	}

	protected virtual void OnEnable()
	{
		visible = ShouldBeVisible;
		base.transform.localPosition = ((!visible) ? positionHiden : positionVisible);
		GameGlobalEventDispatcher eventDispatcher = GameGlobalEventDispatcher.Instance;
		eventDispatcher.addEventListener("gameplayZoomIn", OnZoomIn);
		eventDispatcher.addEventListener("gameplayZoomOut", OnZoomOut);
		Scheduler.Instance.Required();
	}

	protected virtual void OnDisable()
	{
		GameGlobalEventDispatcher eventDispatcher = GameGlobalEventDispatcher.Instance;
		if (eventDispatcher != null)
		{
			eventDispatcher.removeEventListener("gameplayZoomIn", OnZoomIn);
			eventDispatcher.removeEventListener("gameplayZoomOut", OnZoomOut);
		}
		Scheduler scheduler = Scheduler.Instance;
		if ((bool)scheduler)
		{
			scheduler.UnscheduleAllForTag(myTag);
		}
	}

	private void Show()
	{
		// The visible flag turns repeated events of the same kind into no-ops.
		if (!visible)
		{
			visible = true;
			Scheduler.Instance.Schedule(delegate
			{
				TweenPosition positionTween = TweenPosition.Begin(base.gameObject, 0.3f, positionVisible);
				positionTween.method = UITweener.Method.EaseOut;
			}, 0.3f, myTag);
			PrepareToShow();
		}
	}

	private void Hide()
	{
		if (visible)
		{
			visible = false;
			// Cancels a show that is still waiting out its 0.3 s delay, so a quick zoom back
			// cannot slide the object into view after the hide. Show cancels nothing before it
			// schedules.
			Scheduler.Instance.UnscheduleAllForTag(myTag);
			Scheduler.Instance.Schedule(delegate
			{
				TweenPosition positionTween = TweenPosition.Begin(base.gameObject, 0.3f, positionHiden);
				positionTween.method = UITweener.Method.EaseIn;
			}, 0f, myTag);
			PrepareToHide();
		}
	}

	private void OnZoomIn(CustomEvent customEvent)
	{
		if (visibilityRequirement == VisibilityRequirement.ZoomIn)
		{
			Show();
		}
		else
		{
			Hide();
		}
	}

	private void OnZoomOut(CustomEvent customEvent)
	{
		if (visibilityRequirement == VisibilityRequirement.ZoomOut)
		{
			Show();
		}
		else
		{
			Hide();
		}
	}
}
