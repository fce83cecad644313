/*
 * Turns two-finger and multi-finger pinches into single zoom-in or zoom-out requests to
 * zoomController. Tracked touches keep their start and current positions. A new touch or a removed
 * touch recomputes the start spread, and moves or timeouts set a flag so the gesture check runs in
 * LateUpdate after base.LateUpdate. A zoom fires when the current spread differs from the start
 * spread by at least the pixel threshold and more than one finger has moved past the single-touch
 * threshold. While any popup, menu or game-over flag is set, every input callback clears the
 * tracked touches.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZoomWithPinch : Garravel.InputBehaviour
{
    public NewGuiZoom zoomController;
    public float minTotalDiffToReactInInches;
    public float minSingleTouchDiffToReactInInches;
    public float maxTimeToReact;
    public int minFramesBeforeRemoveTouch;
    private float avgInitialDelta;
    private float minTotalDiffToReactInPixels;
    private float minDiffForSingleTouchToReactInPixels;
    private bool shouldDetectGesture;

    private readonly List<TouchInfo> touchIdToWorldPoint = new List<TouchInfo>(10);

    private void Awake()
    {
        // The thresholds are set in inches and converted once to screen pixels.
        minTotalDiffToReactInPixels = Garravel.MathUtils.InchesToScreenPixels(minTotalDiffToReactInInches);
        minDiffForSingleTouchToReactInPixels = Garravel.MathUtils.InchesToScreenPixels(minSingleTouchDiffToReactInInches);
    }

	protected override void LateUpdate()
	{
        if (touchIdToWorldPoint.Count>0)
        {
            for (int i = 0, count = touchIdToWorldPoint.Count; i < count; i++)
            {
                TouchInfo touchInfo = touchIdToWorldPoint[i];
                // TouchInfo is a class, so these edits change the stored entry.
                touchInfo.touchDownTime += Time.smoothDeltaTime;
                touchInfo.frames++;

                // A touch held past both the time limit and the frame count is dropped and
                // triggers a gesture check.
                if (touchInfo.touchDownTime > maxTimeToReact && touchInfo.frames > minFramesBeforeRemoveTouch)
                {
                    touchIdToWorldPoint.RemoveAt(i);
                    shouldDetectGesture = true;
                    // Steps back, so the element shifted into slot i is still visited.
                    i--;
                    count--;
                }
            }
            
        }
        
        base.LateUpdate();

        if (shouldDetectGesture)
        {
            shouldDetectGesture = false;
            DetectGetsture();
        }
	}


	void OnDisable()
	{
        touchIdToWorldPoint.Clear();
	}
    
    protected override void OnTouchBegin(Vector2 position, int fingerId)
    {
        if (IsPausedByPopup)
        {
            touchIdToWorldPoint.Clear();
            return;
        }
        
        // A finger already tracked keeps its first start position.
        for (int i = 0, count = touchIdToWorldPoint.Count; i < count; i++)
        {
            TouchInfo touchInfo = touchIdToWorldPoint[i];
            if (touchInfo.fingerId == fingerId)
            {
                return;
            }
        }

        TouchInfo info = new TouchInfo();
        info.fingerId = fingerId;
        info.initialPosition = position;
        info.currentPosition = position;
        touchIdToWorldPoint.Add(info);
        UpdateAvargePosition();
    }

    protected override void OnTouchMove(Vector2 position, int fingerId)
    {
        if (IsPausedByPopup)
        {
            touchIdToWorldPoint.Clear();
            return;
        }

        for (int i = 0, count = touchIdToWorldPoint.Count; i < count; i++)
        {
            TouchInfo touchInfo = touchIdToWorldPoint[i];
            if (touchInfo.fingerId == fingerId)
            {
                touchInfo.currentPosition = position;
                shouldDetectGesture = true;
                break;
            }
        }
    }

    protected override void OnTouchEnd(Vector2 position, int fingerId)
    {
        if (IsPausedByPopup)
        {
            touchIdToWorldPoint.Clear();
            return;
        }

        // Records the final position and sets the check flag. The removal happens right after, so
        // the check later runs on the remaining touches.
        OnTouchMove(position, fingerId);
        RemoveTouch(fingerId);
    }

    protected override void OnTouchCancel(Vector2 position, int fingerId)
    {
        if (IsPausedByPopup)
        {
            touchIdToWorldPoint.Clear();
            return;
        }
        RemoveTouch(fingerId);
    }


    private void RemoveTouch(int fingerId)
    {
        for (int i = 0, count = touchIdToWorldPoint.Count; i < count; i++)
        {
            TouchInfo touchInfo = touchIdToWorldPoint[i];
            if (touchInfo.fingerId == fingerId)
            {
                touchIdToWorldPoint.RemoveAt(i);
                UpdateAvargePosition();
                break;
            }
        }
    }

    /// <summary>
    /// avgInitialDelta is the sum, not the mean, of each start point's distance from the start
    /// centroid. For example, fingers at (0,0) and (100,0) have a centroid of (50,0) and a spread
    /// of 50+50=100.
    /// </summary>
    private void UpdateAvargePosition()
    {
        if (touchIdToWorldPoint.Count > 0)
        {
            Vector2 directionAverage = Vector2.zero;
            for (int i = 0, count = touchIdToWorldPoint.Count; i < count; i++)
            {
                directionAverage += touchIdToWorldPoint[i].initialPosition;
            }
            directionAverage /= touchIdToWorldPoint.Count;

            avgInitialDelta = 0f;
            for (int i = 0, count = touchIdToWorldPoint.Count; i < count; i++)
            {
                avgInitialDelta += (directionAverage - touchIdToWorldPoint[i].initialPosition).magnitude;
            }
        }
        else
        {
            avgInitialDelta = 0f;
        }
    }

    private void DetectGetsture()
    {
        // A spread under 1 pixel, such as with a single finger, skips detection.
        if (avgInitialDelta < 1f)
            return;

        if (touchIdToWorldPoint.Count > 1)
        {
            Vector2 directionAverage = Vector2.zero;
            for (int i = 0, count = touchIdToWorldPoint.Count; i < count; i++)
            {
                directionAverage += touchIdToWorldPoint[i].currentPosition;
            }
            directionAverage /= touchIdToWorldPoint.Count;

            float deltaTotal = 0f;
            for (int i = 0, count = touchIdToWorldPoint.Count; i < count; i++)
            {
                deltaTotal += (directionAverage - touchIdToWorldPoint[i].currentPosition).magnitude;
            }
            // Example: a start spread of 100, with fingers now at (-20,0) and (120,0), gives
            // 70+70=140 and finalDelta 40, which is positive and zooms in. Fingers closing
            // together give a negative value and zoom out.
            float finalDelta = deltaTotal - avgInitialDelta;
            if (Mathf.Abs(finalDelta) >= minTotalDiffToReactInPixels)
            {
                int singleTouchCouldntWorkCount = 0;
                for (int i = 0, count = touchIdToWorldPoint.Count; i < count; i++)
                {
                    if ((touchIdToWorldPoint[i].currentPosition - touchIdToWorldPoint[i].initialPosition).magnitude > minDiffForSingleTouchToReactInPixels)
                    {
                        singleTouchCouldntWorkCount++;
                    }
                }

                // At least two fingers must each have moved beyond the single-touch threshold.
                if (singleTouchCouldntWorkCount > 1)
                {
                    if (finalDelta > 0f)
                    {
                        SendZoomIn();
                    }
                    else
                    {
                        SendZoomOut();
                    }
                }
            }
        }
        
    }

    private void SendZoomIn()
    {
        zoomController.TryZoomIn();
    }

    private void SendZoomOut()
    {
        zoomController.TryZoomOut();
    }

    /// <summary>
    /// True before play has been clicked, after game over, or while the settings, restart, help or
    /// trigger window is open.
    /// </summary>
    bool IsPausedByPopup
    {
        get
        {
            return !GameGlobalVariables.PLAY_CLICKED
                || GameGlobalVariables.MenuElements.SETTINGS_MENU_IS_ON
                || GameGlobalVariables.GAME_OVER
                || GameGlobalVariables.MenuElements.RESTARTPOPUP_IS_ON
                || GameGlobalVariables.MenuElements.HELP_IS_ON
                || GameGlobalVariables.MenuElements.TRIGGER_WINDOW_IS_ON;
        }
    }

    /// <summary>
    /// Reference type: loops change entries through their local variables.
    /// </summary>
    private class TouchInfo
    {
        public int fingerId;
        public Vector2 initialPosition;
        public Vector2 currentPosition;
        public float touchDownTime;
        public int frames;
    }
}
