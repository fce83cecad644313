/*
 * Shows one HUD counter for a watched game value and plays a show, blink and hide animation
 * sequence each time that value changes. OnEnable subscribes to the change event picked by
 * watchedElement and reads the starting current and required values. OnValueChangeEvent stores the
 * new numbers, then either starts the sequence or puts the counter in a shared waiting queue.
 * Update steps a small state machine whenever the current clip has finished: Show, then Blink
 * (repeated while the shown value lags the latest one), then Hide, then Hidden. When a counter
 * returns to Hidden, it hands over to the next queued counter of its group. Counters listed as
 * sharing a place use one group list and one queue, wired up in Awake, so a counter waits while
 * another in its group is visible.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(Animation))]
public class BlinkingCounter : MonoBehaviour {

    public enum WatchedElement
    {
        Crystal, NPC, Transmitter, Hybrids, Replicators
    }

    public AnimationClip showAnimation;
    public AnimationClip hideAnimation;
    public AnimationClip blinkAnimation;
    public AnimationClip completeAnimation;
    public WatchedElement watchedElement;
    public bool showRequiredValue;

    /// <summary>
    /// Counters drawn at the same spot as this one. Awake merges them into the shared group and
    /// queue.
    /// </summary>
    public BlinkingCounter[] otherContersInThisSamePlace;

    Animation myAnimation;
    Main main;

    /// <summary>
    /// Value currently shown on the label. totalValue is the latest value received, and any
    /// difference between the two is what keeps the blink going.
    /// </summary>
    int prevTotalValue;
    int totalValue;
    int requiredValue;
    State animationState;

    List<BlinkingCounter> allCountersInThisSamePlace;
    List<BlinkingCounter> counterWaitingForUpdate;

    UILabel valueLabel;
    UILabel bigValueLabel;

    enum State
    { 
        Hidden, DelayBeforeShow, Show, Blink, Hide
    }

    public void UpdateCounterLabel()
    {
        // Treats the latest received value as shown and refreshes the text.
        prevTotalValue = totalValue;
        UpdateRquiredLabel();
    }

    /// <summary>
    /// With showRequiredValue set, a shown value of 3 and a required value of 5 gives "3/5".
    /// Without it the text is just "3". The text uses prevTotalValue, not totalValue.
    /// </summary>
    public void UpdateRquiredLabel()
    {
        if (showRequiredValue)
        {
            SetText(prevTotalValue + "/" + requiredValue);
        }
        else
        {
            SetText(prevTotalValue.ToString());
        }
    }

    public void CheckForChangeDuringBlinkAnimation()
    {
        // While blinking, a change that arrived since the last blink restarts the change clip at
        // once instead of waiting for the running clip to end.
        if (animationState == State.Blink && prevTotalValue != totalValue)
        {
            prevTotalValue = totalValue;
            PlayValueChangeAnimation();
        }
    }

    void Awake()
    {
        // The first counter of a group to wake builds the two lists and gives the same instances
        // to every listed peer. A peer that already holds the lists fails the null check and does
        // not build its own.
        if (otherContersInThisSamePlace != null && otherContersInThisSamePlace.Length > 0 && counterWaitingForUpdate == null)
        {
            allCountersInThisSamePlace = new List<BlinkingCounter>(otherContersInThisSamePlace.Length + 1);
            counterWaitingForUpdate = new List<BlinkingCounter>(otherContersInThisSamePlace.Length + 1);
            allCountersInThisSamePlace.Add(this);
            for (int i = 0, count = otherContersInThisSamePlace.Length; i < count; i++)
            {
                BlinkingCounter blinkingCounter = otherContersInThisSamePlace[i];

                // Skips self references and repeated entries, so each counter is in the group at
                // most once.
                if (!allCountersInThisSamePlace.Contains(blinkingCounter))
                {
                    blinkingCounter.allCountersInThisSamePlace = allCountersInThisSamePlace;
                    blinkingCounter.counterWaitingForUpdate = counterWaitingForUpdate;
                    allCountersInThisSamePlace.Add(blinkingCounter);
                }
            }
        }
        myAnimation = GetComponent<Animation>();
        // The "Value" and "BigValue" children are optional. A missing one leaves its label null,
        // and SetText skips it.
        valueLabel = transform.FindChild("Value") != null ? transform.FindChild("Value").GetComponent<UILabel>() : null;
        bigValueLabel = transform.FindChild("BigValue") != null ? transform.FindChild("BigValue").GetComponent<UILabel>() : null;
    }

    void OnDestroy()
    {
        // Removes this counter from the shared lists, so peers still using them never reach a
        // destroyed counter.
        if (allCountersInThisSamePlace != null)
        {
            allCountersInThisSamePlace.Remove(this);
        }
        if (counterWaitingForUpdate != null)
        {
            counterWaitingForUpdate.Remove(this);
        }
        allCountersInThisSamePlace = null;
        counterWaitingForUpdate = null;
        myAnimation = null;
        valueLabel = null;
        bigValueLabel = null;
    }

    /// <summary>
    /// Start does its work only once PLAY_CLICKED is true. Update calls Start every frame until
    /// then, so the layout is applied as soon as play begins.
    /// </summary>
    bool wasStarted;
    void Start()
    {
        if (GameGlobalVariables.PLAY_CLICKED)
        {
            wasStarted = true;

            Transform thisTransform = GetComponent<Transform>();
            Transform normalHigh = thisTransform.FindChild("High");
            Transform normalNormal = thisTransform.FindChild("Normal");
            Transform normalValue = thisTransform.FindChild("Value");
            Transform bigHigh = thisTransform.FindChild("BigHigh");
            Transform bigNormal = thisTransform.FindChild("BigNormal");
            Transform bigValue = thisTransform.FindChild("BigValue");

            // The layout is changed only when all six children exist. Objective counters show the
            // Big set and hide the normal set, and other counters get the reverse through the
            // inverted flag.
            if (normalHigh != null && normalNormal != null && normalValue != null && bigHigh != null && bigNormal != null && bigValue != null)
            {
                bool isObjective = GetIsObjective();
                bigHigh.gameObject.SetActive(isObjective);
                bigNormal.gameObject.SetActive(isObjective);
                bigValue.gameObject.SetActive(isObjective);

                isObjective = !isObjective;
                normalHigh.gameObject.SetActive(isObjective);
                normalNormal.gameObject.SetActive(isObjective);
                normalValue.gameObject.SetActive(isObjective);
            }
        }
    }

    void Update()
    {
        if (!wasStarted)
        {
            Start();
        }

        // Acts only after the current clip has ended. DelayBeforeShow matches no branch below, so
        // that state waits for the scheduled callback in ShowNotification.
        if (animationState != State.Hidden && !myAnimation.isPlaying)
        {
            if (animationState == State.Show)
            {
                animationState = State.Blink;
                PlayValueChangeAnimation();
            }
            else if (animationState == State.Blink)
            {
                if (prevTotalValue != totalValue)
                {
                    PlayValueChangeAnimation();
                }
                else
                {
                    animationState = State.Hide;
                    myAnimation.Play(hideAnimation.name);
                }
            }
            else if (animationState == State.Hide)
            {
                // A value that changed during the hide clip starts or queues this counter again.
                // After that, the head of the group queue is started.
                animationState = State.Hidden;
                if (prevTotalValue != totalValue)
                {
                    ShowOrQueueNotification();
                }
                ShowNextNotification();
            }
        }
    }

    void OnEnable()
    {
        Garravel.Scheduler.Instance.Required();

        GameGlobalEventDispatcher dispatcher = GameGlobalEventDispatcher.Instance;
        dispatcher.addEventListener(GetEventName(), OnValueChangeEvent);

        main = Main.getInstance();
        // Both fields start at the same value, so enabling the counter does not trigger a blink.
        // main must be set first, because Hybrids, NPC and Transmitter read their values from it.
        prevTotalValue = totalValue = GetCurrentValue();
        requiredValue = GetRequiredValue();
        UpdateRquiredLabel();
    }

    void OnDisable()
    {
        // Cancels a delayed show that is still pending, because it was scheduled with this as its
        // tag.
        Garravel.Scheduler.Instance.UnscheduleAllForTag(this);

        GameGlobalEventDispatcher dispatcher = GameGlobalEventDispatcher.Instance;
        if (dispatcher)
        {
            dispatcher.removeEventListener(GetEventName(), OnValueChangeEvent);
        }

        // Removes every queued entry for this counter, so a disabled counter is not started later.
        if (counterWaitingForUpdate != null) while (counterWaitingForUpdate.Remove(this)) ;

        main = null;
    }

    void OnValueChangeEvent(CustomEvent customEvent)
    {
        List<object> eventData = customEvent.getData();

        // Event data layout: index 1 holds the new total and index 2 the new required value. For
        // example, data with two entries where index 1 is 7 sets totalValue to 7 and keeps
        // requiredValue. The casts unbox, so a boxed value that is not an int throws.
        if (eventData.Count>2)
        {
            requiredValue = (int)eventData[2];
        }
        if (eventData.Count > 1)
        {
            totalValue = (int)eventData[1];
        }

        ShowOrQueueNotification();
    }

    bool GetIsObjective()
    {
        // Crystal and Replicators fall to the default and are never objectives.
        switch (watchedElement)
        {
            case WatchedElement.Hybrids: return GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_KILL_ROBOTS;
            case WatchedElement.NPC: return GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_SAVE_HUMANS;
            case WatchedElement.Transmitter: return GameGlobalVariables.DailyMissionSettings.WIN_CONDITION_DESTROY_ENERGY_KNOTS;
            default: return false;
        }
    }

    string GetEventName()
    {
        switch (watchedElement)
        {
            case WatchedElement.Crystal: return "cyrstalsValueWasChanged";
            case WatchedElement.Hybrids: return "robotsValueWasChanged";
            case WatchedElement.NPC: return "npcsValueWasChanged";
            case WatchedElement.Transmitter: return "transmittersValueWasChanged";
            case WatchedElement.Replicators: return "robotLootValueWasChanged";
            default: return string.Empty;
        }
    }
    
    int GetCurrentValue()
    {
        switch (watchedElement)
        {
            case WatchedElement.Crystal: return JSCallControl.statistics.dropStastistics.crystals;
            // Reads from main, which is valid only between OnEnable and OnDisable.
            case WatchedElement.Hybrids: return main.getCollectedRobots();
            case WatchedElement.NPC: return main.getCollectedNpcs();
            case WatchedElement.Transmitter: return main.getCollectedTransmitters();
            case WatchedElement.Replicators: return GameGlobalVariables.LevelStats.LOOT_FOUND;
            default: return 0;
        }
    }

    int GetRequiredValue()
    {
        switch (watchedElement)
        {
            case WatchedElement.Crystal: return JSCallControl.statistics.dropStastistics.crystals;
            case WatchedElement.Hybrids: return main.getInitRobots();
            case WatchedElement.NPC: return main.getInitNPCs();
            case WatchedElement.Transmitter: return main.getInitTransmitters();
            case WatchedElement.Replicators: return GameGlobalVariables.LevelStats.LOOT_FOUND;
            default: return 0;
        }
    }

    float GetShowDelay()
    {
        return 0;
    }

    void ShowOrQueueNotification()
    {
        // if this is a stand alone element, show it, otherwise, take care with the queue
        if (allCountersInThisSamePlace == null)
        {
            ShowNotification();
        }
        else
        {
            bool somethingIsShowing = false;
            for (int i = 0, count = allCountersInThisSamePlace.Count; i < count; i++)
            {
                // Any member not in Hidden counts as showing, including one waiting in
                // DelayBeforeShow and this counter itself.
                if (allCountersInThisSamePlace[i].animationState != State.Hidden)
                {
                    somethingIsShowing = true;
                    break;
                }
            }
            if (!somethingIsShowing)
            {
                ShowNotification();
            }
            else
            {
                // The Contains check keeps each counter in the queue at most once.
                if (!counterWaitingForUpdate.Contains(this))
                {
                    counterWaitingForUpdate.Add(this);
                }
            }
        }
    }

    void ShowNextNotification()
    {
        if (counterWaitingForUpdate == null)
        {
            return;
        }

        // Pops from the front in arrival order and starts the first entry that is not null.
        // Destroyed Unity objects compare equal to null and are dropped. A popped counter that is
        // not Hidden returns early in ShowNotification and so leaves the queue without showing.
        while (counterWaitingForUpdate.Count > 0)
        {
            BlinkingCounter blinkingCounter = counterWaitingForUpdate[0];
            counterWaitingForUpdate.RemoveAt(0);
            if (blinkingCounter != null)
            {
                blinkingCounter.ShowNotification();
                break;
            }
        }
    }

    void ShowNotification()
    {
        // Stops a counter that is already part way through its sequence from being restarted.
        if (animationState != State.Hidden)
        {
            return;
        }

        // Entering DelayBeforeShow at once marks this counter as busy for the group checks during
        // the delay.
        animationState = State.DelayBeforeShow;

        if (showRequiredValue)
        {
            requiredValue = GetRequiredValue();
            UpdateRquiredLabel();
        }

        // The delay is clamped so that a negative value never reaches the scheduler.
        float delay = Mathf.Max(0f, GetShowDelay());
        Garravel.Scheduler.Instance.Schedule(
            () =>
            {
                animationState = State.Show;
                myAnimation.Play(showAnimation.name); // updates wil only start after animation finishes
            },
            delay,
            this);
    }

    void SetText(string value)
    {
        if (valueLabel)
        {
            valueLabel.text = value;
        }
        if (bigValueLabel)
        {
            bigValueLabel.text = value;
        }
    }

    void PlayValueChangeAnimation()
    {
        // Rewinds first, so replaying the same clip restarts it from its beginning.
        myAnimation.Rewind();

        // With 5 of 5 reached and a completeAnimation set, the complete clip plays. Otherwise the
        // blink clip plays.
        if (completeAnimation != null && totalValue >= requiredValue)
        {
            myAnimation.Play(completeAnimation.name);
        }
        else
        {
            myAnimation.Play(blinkAnimation.name);
        }
    }
}
