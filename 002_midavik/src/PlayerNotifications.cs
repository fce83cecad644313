using System.Collections.Generic;
using UnityEngine;
using Garravel;
using Garravel.NGUI;
using Garravel.Tweening;

public class PlayerNotifications : MonoBehaviour
{
    #region Types
    /// <summary>
    /// Wraps one instantiated notification prefab together with the parts the code animates and
    /// writes text into.
    /// </summary>
    private class Notification
    {
        public GameObject gameObject;
        /// <summary>
        /// Replaced at creation by the label's authored text whenever the prefab has a UILabel, so
        /// the prefab decides the prefix.
        /// </summary>
        public string prefix = "+";
        public GameObject moveAnimationContainer;
        /// <summary>
        /// The container's local position as authored in the prefab; the drift tween runs relative
        /// to it, so prefabs can place the container anywhere.
        /// </summary>
        public Vector2 moveAnimationContainerOrgPosition;
        public UILabel valueLabel;
        /// <summary>
        /// Write-only: it sets the label to prefix plus the value rounded to an int, e.g. prefix
        /// "+" and 12.6 give "+13". With no label it does nothing.
        /// </summary>
        public float value
        {
            set
            {
                if (valueLabel)
                {
                    valueLabel.text = prefix + Mathf.RoundToInt(value).ToString();
                }
            }
        }
    }

    /// <summary>
    /// Each value has its own notification pool and prefab, built in Awake.
    /// </summary>
    private enum NotificationType
    {
        Score,
        ComboScore,
        Health,
        Crystal,
        Message,
        RobotLoot
    }

    /// <summary>
    /// One pending notification. Pooled and reused, so every field must be reassigned or reset when
    /// it is taken from tasksPool.
    /// </summary>
    private class ToDoTask
    {
        public NotificationType type;
        public float value;
        /// <summary>
        /// Counts down by frame time in Update and can go negative; a task is released only once
        /// this reaches zero or below.
        /// </summary>
        public float delayLeft;

        public bool folowCustomTarget;
        /// <summary>
        /// World position taken when the event fired. It is not updated afterwards, but Update
        /// projects it to UI space again each frame, so the label tracks camera motion.
        /// </summary>
        public Vector3 customTargetLastKnownPosition;
    }

    /// <summary>
    /// Pairs a task that is being shown with the notification object it borrowed, so both can be
    /// returned to their pools together.
    /// </summary>
    private class TaskInProgress
    {
        public ToDoTask toDoTask;
        public Notification notification;
    }
    #endregion
    #region Constants
    /// <summary>
    /// Matches the six NotificationType values; used only as an initial capacity for the
    /// dictionary, the task pool and the lists.
    /// </summary>
    private const int TASKS_TYPES_COUNT = 6;
    /// <summary>
    /// Initial size of each per-type notification pool.
    /// </summary>
    private const int NOTIFICATIONS_POOL_CAPACITY = 2;
    private const float NOTIFICATION_FADE_IN_DURATION = 0.15f;
    private const float NOTIFICATION_FADE_OUT_DURATION = 0.3f;
    /// <summary>
    /// The drift runs from 50 units below the authored position up to the authored position.
    /// </summary>
    private static readonly Vector2 NOTIFICATION_START_POSITION = new Vector2(0, -50);
    private static readonly Vector2 NOTIFICATION_END_POSITION = Vector2.zero;
    private const float TARGET_SCREEN_HEIGHT = 1536f;
    /// <summary>
    /// All four margins are multiplied by the UI camera's pixel height, not its width. On a 768 px
    /// tall screen the left margin is 0.078125 * 768 = 60 px and the top margin is 70 px.
    /// </summary>
    private const float SCREEN_MARGIN_PERCENT_TOP = 0.091145836f; //140f / TARGET_SCREEN_HEIGHT;
    private const float SCREEN_MARGIN_PERCENT_LEFT = 0.078125f; //120f / TARGET_SCREEN_HEIGHT;
    private const float SCREEN_MARGIN_PERCENT_RIGHT = 0.0390625f; //60f / TARGET_SCREEN_HEIGHT;
    private const float SCREEN_MARGIN_PERCENT_BOTTOM = 0.0390625f; //60f / TARGET_SCREEN_HEIGHT;
    #endregion

    #region Editor props
    public GameObject scoreEarnedNotificationPrefab;
    public GameObject comboScoreNotificationPrefab;
    public GameObject healthGainedNotificationPrefab;
    public GameObject crystalFoundNotificationPrefab;
    public GameObject messageNotificationPrefab;
    public GameObject robotLootNotificationPrefab;
    public Transform avatarNotificationsAnchor;
    #endregion


    /// <summary>
    /// Area inside the screen margins in UI-camera world space. Target-following notifications are
    /// clamped into it.
    /// </summary>
    private Bounds cameraBounds;
    private bool cameraBoundsValid = false;

    private Transform notificationsContainer;
    private Transform targetedNotificationContainer;

    /// <summary>
    /// One pool per NotificationType. Pooled notifications are deactivated when returned and
    /// activated when taken.
    /// </summary>
    private Dictionary<NotificationType, FPool<Notification>> notificationsPools;
    private FPool<ToDoTask> tasksPool;

    /// <summary>
    /// Pending tasks in arrival order. Index 0 is the next one to be shown through the timed queue.
    /// </summary>
    private List<ToDoTask> toDoTasks;
    private List<TaskInProgress> tasksInProgress;
    /// <summary>
    /// Minimum time left before the next queued task may be shown. Set by ShowNotification and
    /// cleared by CancelAllNotifications.
    /// </summary>
    private float timeToNextNotification;

    /// <summary>
    /// Starts at 0, so the first energy event reports the whole ENERGY value as a gain.
    /// </summary>
    private float lastHealth;
    private float lastScore;
    private float lastDrainScore;

    #region MonoBehaviour

    /// <summary>
    /// Creates two child containers, one that follows the avatar anchor and one for
    /// target-following notifications, and builds all the pools. It must run before OnEnable's
    /// event handlers can schedule anything.
    /// </summary>
    private void Awake()
    {
        notificationsContainer = new GameObject("Notifications container").transform;
        targetedNotificationContainer = new GameObject("Targeted notifications container").transform;
        // Keeps the local offsets of the new containers under this component's transform.
        notificationsContainer.SetParentWithoutLoosingLocalTransforms(transform);
        targetedNotificationContainer.SetParentWithoutLoosingLocalTransforms(transform);

        notificationsPools = new Dictionary<NotificationType, FPool<Notification>>(TASKS_TYPES_COUNT);
        notificationsPools[NotificationType.Score] = new FPool<Notification>(CreateNewScoreNotification, NotificationPoolResetElement, NotificationsPoolPrepareElement, NotificationPoolResetElement, NOTIFICATIONS_POOL_CAPACITY);
        notificationsPools[NotificationType.ComboScore] = new FPool<Notification>(CreateNewComboScoreNotification, NotificationPoolResetElement, NotificationsPoolPrepareElement, NotificationPoolResetElement, NOTIFICATIONS_POOL_CAPACITY);
        notificationsPools[NotificationType.Health] = new FPool<Notification>(CreateNewHealthNotification, NotificationPoolResetElement, NotificationsPoolPrepareElement, NotificationPoolResetElement, NOTIFICATIONS_POOL_CAPACITY);
        notificationsPools[NotificationType.Crystal] = new FPool<Notification>(CreateNewCrystalNotification, NotificationPoolResetElement, NotificationsPoolPrepareElement, NotificationPoolResetElement, NOTIFICATIONS_POOL_CAPACITY);
        notificationsPools[NotificationType.Message] = new FPool<Notification>(CreateNewMessageNotification, NotificationPoolResetElement, NotificationsPoolPrepareElement, NotificationPoolResetElement, NOTIFICATIONS_POOL_CAPACITY);
        notificationsPools[NotificationType.RobotLoot] = new FPool<Notification>(CreateNewRobotLootNotification, NotificationPoolResetElement, NotificationsPoolPrepareElement, NotificationPoolResetElement, NOTIFICATIONS_POOL_CAPACITY);

        // No reset or destroy callbacks are given for tasks; stale values are cleared through
        // TasksPoolPrepareToUse, which sets value to 0.
        tasksPool = new FPool<ToDoTask>(TasksPoolCreate, null, TasksPoolPrepareToUse, null, TASKS_TYPES_COUNT);

        toDoTasks = new List<ToDoTask>(TASKS_TYPES_COUNT);
        tasksInProgress = new List<TaskInProgress>(TASKS_TYPES_COUNT);

        foreach (var pool in notificationsPools)
            pool.Value.allocPoolElements();
    }

    /// <summary>
    /// Destroys both containers and erases every pool, then destroys the objects of notifications
    /// still on screen and drops all lists.
    /// </summary>
    private void OnDestroy()
    {
        if (notificationsContainer) Destroy(notificationsContainer.gameObject);
        if (targetedNotificationContainer) Destroy(targetedNotificationContainer.gameObject);

        foreach (var pool in notificationsPools)
            pool.Value.erase(true);
        notificationsPools.Clear();

        for (int i = 0, count = tasksInProgress.Count; i < count; i++)
            Destroy(tasksInProgress[i].notification.gameObject);
        tasksInProgress.Clear();

        toDoTasks.Clear();
        notificationsPools = null;
        toDoTasks = null;
        tasksInProgress = null;
    }

    /// <summary>
    /// Runs the queue each frame: it counts down delays, releases tasks, and repositions the
    /// notifications that are showing.
    /// </summary>
    private void Update()
    {
        // Outside active play, or while loading, nothing is queued or shown; all pending and
        // visible notifications are discarded every frame.
        if (GameGlobalVariables.PLAY_CLICKED == false  || Main.showLoading)
        {
            CancelAllNotifications();
            return;
        }

        float deltaTime = Time.deltaTime;

        // Check tasks to see if they are in time delay for showing
        for (int i = 0, count = toDoTasks.Count; i < count; i++)
        {
            ToDoTask task = toDoTasks[i];
            task.delayLeft -= deltaTime;

            // Target-following tasks skip the one-at-a-time spacing and appear as soon as their
            // own delay has run out.
            if (task.delayLeft <= 0f && task.folowCustomTarget)
            {
                // This is a special task that needs to be shown asap
                toDoTasks.RemoveAt(i);

                // Removing at i shifts later tasks down by one, so the index and the cached count
                // step back to avoid skipping an element.
                --i;
                --count;

                ShowNotification(task);
            }

        }

        // Get first task if time to show is right
        if (timeToNextNotification > 0f)
            timeToNextNotification -= Time.smoothDeltaTime;
        else if (toDoTasks.Count > 0)
        {
            // Only the head of the list is considered, and only once the gap left by the previous
            // notification has elapsed. That gap counts down with smoothDeltaTime, while task
            // delays use deltaTime.
            ToDoTask task = toDoTasks[0];
            // Strictly below zero here, whereas target-following tasks are released at zero. If
            // the head is still delayed, later tasks wait behind it.
            if (task.delayLeft < 0f) // If only delay, means that we can't show it yet
            {
                toDoTasks.RemoveAt(0);
                ShowNotification(task);
            }
        }

        if (tasksInProgress.Count > 0)
        {
            // Moves the avatar container to the anchor's screen spot every frame, so non-targeted
            // notifications under it stay over the avatar.
            notificationsContainer.position = ConvertFromGameplayToUISpace(avatarNotificationsAnchor.position);

            for (int i = 0, count = tasksInProgress.Count; i < count; i++)
            {
                var taskInProgress = tasksInProgress[i];

                if (taskInProgress.toDoTask.folowCustomTarget)
                {
                    // Reprojects the stored world point and clamps it inside the margins, so a
                    // target near or off the screen edge still shows a visible label.
                    Vector2 notificationPosition = ConvertFromGameplayToUISpace(taskInProgress.toDoTask.customTargetLastKnownPosition);
                    notificationPosition = cameraBounds.KeepPointInsideBounds(notificationPosition);
                    taskInProgress.notification.gameObject.transform.position = notificationPosition;
                }
            }
        }
    }

    private void Start() { }
    #endregion

    #region IEnableable
    /// <summary>
    /// Subscribes each handler to its event name. The names must match the dispatcher's exact
    /// strings, including their spelling.
    /// </summary>
    private void OnEnable()
    {
        GameGlobalEventDispatcher eventDispatcher = GameGlobalEventDispatcher.Instance;
        eventDispatcher.addEventListener("playerEnergyWasChanged", GenerateHealthNotification);
        eventDispatcher.addEventListener("cyrstalsValueWasChanged", GenerateCrystalsNotification);
        eventDispatcher.addEventListener("robotLootValueWasChanged", GenerateRobotLootNotification);
        eventDispatcher.addEventListener("drainComboFinished", GenerateComboScoreNotification);
        eventDispatcher.addEventListener("drainWithoutComobFinished", GenerateScoreNotification);
        eventDispatcher.addEventListener("showScoreOverTarget", OnTargetedScore);
        eventDispatcher.addEventListener("showScoreOverPlayer", GenerateScoreNotification);
    }

    /// <summary>
    /// The dispatcher may already be destroyed during shutdown, hence the check. Pending
    /// notifications are cancelled in either case.
    /// </summary>
    private void OnDisable()
    {
        GameGlobalEventDispatcher eventDispatcher = GameGlobalEventDispatcher.Instance;
        if (eventDispatcher)
        {
            eventDispatcher.removeEventListener("playerEnergyWasChanged", GenerateHealthNotification);
            eventDispatcher.removeEventListener("cyrstalsValueWasChanged", GenerateCrystalsNotification);
            eventDispatcher.removeEventListener("robotLootValueWasChanged", GenerateRobotLootNotification);
            eventDispatcher.removeEventListener("drainComboFinished", GenerateComboScoreNotification);
            eventDispatcher.removeEventListener("drainWithoutComobFinished", GenerateScoreNotification);
            eventDispatcher.removeEventListener("showScoreOverTarget", OnTargetedScore);
            eventDispatcher.removeEventListener("showScoreOverPlayer", GenerateScoreNotification);
        }
        CancelAllNotifications();
    }
    #endregion
    #region Logic
    /// <summary>
    /// Shows the difference from the last energy value seen, not the absolute value. Because
    /// ScheduleTask discards non-positive results, energy losses produce no notification.
    /// </summary>
    private void GenerateHealthNotification(CustomEvent customEvent)
    {
        float health = GameGlobalVariables.LevelStats.ENERGY;
        float healthChange = health - lastHealth;
        lastHealth = health;
        ScheduleTask(NotificationType.Health, healthChange, true);
    }

    private void GenerateScoreNotification(CustomEvent customEvent)
    {
        // The event payload at index 0 must be a boxed float; another boxed type makes this cast
        // throw.
        float receivedScore = (float)customEvent.getDataAt(0);

        ScheduleTask(NotificationType.Score, receivedScore, true);
    }

    private void GenerateComboScoreNotification(CustomEvent customEvent)
    {
        float receivedScore = (float)customEvent.getDataAt(0);

        ScheduleTask(NotificationType.ComboScore, receivedScore, true);
    }

    private void GenerateCrystalsNotification(CustomEvent customEvent)
    {
        int crystalsQuantity = (int)customEvent.getDataAt(0);
        // Crystals use their own delay and the payload must be a boxed int. The value is merged
        // like the other types.
        ScheduleTask(NotificationType.Crystal, (float)crystalsQuantity, true, GamePlay.Notifications.CRYSTALS_SHOW_DELAY, false);
    }

    private void GenerateRobotLootNotification(CustomEvent customEvent)
    {
        int robotLootQuantity = (int)customEvent.getDataAt(0);
        ScheduleTask(NotificationType.RobotLoot, (float)robotLootQuantity, true);
    }

    private void OnTargetedScore(CustomEvent customEvent)
    {
        float receivedScore = (float)customEvent.getDataAt(0);
        // Only the target's position at this moment is kept; the notification does not follow the
        // Transform afterwards.
        Transform target = (Transform)customEvent.getDataAt(1);
        ScheduleTaskFollowingCustomTarget(NotificationType.Score, receivedScore, true, target.position);
    }

    private void ScheduleTask(NotificationType type, float change, bool unscheduleIfValueIsNotPositive)
    {
        ScheduleTask(type, change, unscheduleIfValueIsNotPositive, GamePlay.Notifications.SHOW_DELAY, false);
    }

    private void ScheduleTask(NotificationType type, float change, bool unscheduleIfValueIsNotPositive, float delay, bool resetDelay)
    {
        ScheduleTask(type, change, unscheduleIfValueIsNotPositive, delay, resetDelay, false, Vector3.zero);
    }

    private void ScheduleTaskFollowingCustomTarget(NotificationType type, float change, bool unscheduleIfValueIsNotPositive, Vector3 customTargetLastKnownPosition)
    {
        ScheduleTask(type, change, unscheduleIfValueIsNotPositive, GamePlay.Notifications.SHOW_DELAY, false, true, customTargetLastKnownPosition);
    }

    /// <summary>
    /// Central scheduling path. Target-following tasks are always added as new tasks; others merge
    /// into the first pending task of the same type. Example: score 10 then 7 before release leads
    /// to one task of 17 shown as "+17".
    /// </summary>
    private void ScheduleTask(NotificationType type, float change, bool unscheduleIfValueIsNotPositive, float delay, bool resetDelay, bool folowCustomTarget, Vector3 customTargetLastKnownPosition)
    {
        if (folowCustomTarget == true)
        {
            // Flooring drops values below 1, e.g. 0.8 is never shown.
            if (Mathf.Floor(change) > 0f)
            {
                ToDoTask newTask = tasksPool.getElement();
                newTask.type = type;
                newTask.value = change;
                newTask.folowCustomTarget = folowCustomTarget;
                newTask.customTargetLastKnownPosition = customTargetLastKnownPosition;
                newTask.delayLeft = delay;

                toDoTasks.Add(newTask);
            }

            return;
        }

        ToDoTask task = null;

        // Only tasks still pending are searched. Once a task is being shown, a new change of that
        // type starts a fresh task.
        for (int i = 0, count = toDoTasks.Count; i < count; i++)
        {
            ToDoTask otherTask = toDoTasks[i];
            if (otherTask.type == type && !otherTask.folowCustomTarget)
            {
                task = otherTask;
                break;
            }
        }

        if (task == null)
        {
            // A new task is only created for a positive whole amount. Negative changes can still
            // reduce an existing task.
            if (Mathf.Floor(change) <= 0f)
                return;

            task = tasksPool.getElement();
            task.delayLeft = delay;
            toDoTasks.Add(task);
        }

        if (resetDelay)
            task.delayLeft = delay;

        task.type = type;
        // Accumulates rather than assigns, relying on the pool having zeroed value. Example:
        // health +5 then -5 leaves 0, and the check below removes the task.
        task.value += change;
        task.folowCustomTarget = folowCustomTarget;
        task.customTargetLastKnownPosition = customTargetLastKnownPosition;

        if (unscheduleIfValueIsNotPositive && task.value <= 0f)
            UnscheduleTask(task);
    }

    /// <summary>
    /// Takes the task out of the queue and returns it to the pool for reuse.
    /// </summary>
    private void UnscheduleTask(ToDoTask task)
    {
        toDoTasks.Remove(task);
        tasksPool.addElement(task);
    }

    /// <summary>
    /// Moves a released task on screen: it takes a pooled notification, parents and places it,
    /// records it as in progress, and starts its animation.
    /// </summary>
    private void ShowNotification(ToDoTask toDoTask)
    {
        UpdateCameraBounds();

        Notification notification = null;
        FPool<Notification> notificationsPool = GetNotificationsPoolForType(toDoTask.type);

        // If no notification is available, the task is dropped and returned to its pool rather
        // than retried.
        if (notificationsPool == null || ((notification = notificationsPool.getElement()) == null))
        {
            Debug.LogError("Can't create notification for task: '" + toDoTask.type + "'.");
            tasksPool.addElement(toDoTask);
            return;
        }

        Transform notificationTransform = notification.gameObject.transform;

        // Targeted notifications get a clamped screen position once here; Update keeps refreshing
        // it while shown.
        if (toDoTask.folowCustomTarget == true)
        {
            // Parent notification objects to targeted notification contaner
            notificationTransform.SetParentWithoutLoosingLocalTransforms(targetedNotificationContainer);
            Vector2 targetPosition = ConvertFromGameplayToUISpace(toDoTask.customTargetLastKnownPosition);
            notificationTransform.position = cameraBounds.KeepPointInsideBounds(targetPosition);
        }
        else
        {
            // Parent notification objects to default notification contaner
            notificationTransform.SetParentWithoutLoosingLocalTransforms(notificationsContainer);
            // Non-targeted notifications sit exactly at the avatar container's origin.
            notificationTransform.localPosition = Vector3.zero;
        }

        TaskInProgress taskInProgress = new TaskInProgress();
        taskInProgress.toDoTask = toDoTask;
        taskInProgress.notification = notification;
        tasksInProgress.Add(taskInProgress);

        // Starts invisible so the fade-in tween begins from zero.
        notification.gameObject.SetUIAlpha(0f);
        notification.value = toDoTask.value;
        // The gap is SHOW_DURATION plus 0.15 twice, i.e. SHOW_DURATION + 0.3 s, while a
        // notification lasts 0.15 + SHOW_DURATION + 0.3. The next one therefore starts during the
        // previous fade-out.
        timeToNextNotification = GamePlay.Notifications.SHOW_DURATION + NOTIFICATION_FADE_IN_DURATION + NOTIFICATION_FADE_IN_DURATION;  // +NOTIFICATION_FADE_IN_DURATION so they will overlap a bit
        StartCoroutine(NotificationCoroutine(taskInProgress));
    }

    /// <summary>
    /// Stops every animation coroutine, then returns the in-progress notifications and every task
    /// to their pools and clears the spacing timer so a new notification may appear at once.
    /// </summary>
    private void CancelAllNotifications()
    {
        // Must come first, so no coroutine finishes later and returns the same objects to the
        // pools a second time.
        StopAllCoroutines();

        for (int i = 0, count = tasksInProgress.Count; i < count; i++)
        {
            var task = tasksInProgress[i];
            task.notification.gameObject.StopAllUITweens();
            GetNotificationsPoolForType(task.toDoTask.type).addElement(task.notification);
            tasksPool.addElement(task.toDoTask);
        }
        tasksInProgress.Clear();

        for (int i = 0, count = toDoTasks.Count; i < count; i++)
            tasksPool.addElement(toDoTasks[i]);
        toDoTasks.Clear();

        timeToNextNotification = 0f;
    }

    /// <summary>
    /// Drives one notification: an upward drift eased out over fade-in plus hold time, an alpha
    /// fade in, a hold, then a fade out, after which it releases its objects.
    /// </summary>
    private System.Collections.IEnumerator NotificationCoroutine(TaskInProgress task)
    {
        GameObject notificationGO = task.notification.gameObject;
        GameObject moveAnimationContainer = task.notification.moveAnimationContainer;

        notificationGO.SetActive(true);

        // The drift offset is relative to the container's local position as authored in the prefab. The tween lasts
        // for fade-in plus show time, so the movement settles just as the fade-out begins.
        Vector2 orgPosition = task.notification.moveAnimationContainerOrgPosition;
        moveAnimationContainer.transform.localPosition = orgPosition + NOTIFICATION_START_POSITION;
        TweenPosition tween = TweenPosition.Begin(moveAnimationContainer, NOTIFICATION_FADE_IN_DURATION + GamePlay.Notifications.SHOW_DURATION, orgPosition + NOTIFICATION_END_POSITION);
        tween.method = UITweener.Method.EaseOut;

        bool waitingForFadeIn = true;
        TweenAlpha fadeInTween = TweenAlpha.Begin(notificationGO, NOTIFICATION_FADE_IN_DURATION, 1f);
        // The flag flips only when the tween finishes, so the loop below waits a frame at a time
        // until then.
        EventDelegate.Add(fadeInTween.onFinished, () => { waitingForFadeIn = false; }, true);

        // Wait until fade in finished
        while (waitingForFadeIn)
            yield return null;

        // Wait until showing time finished
        yield return new WaitForSeconds(GamePlay.Notifications.SHOW_DURATION);

        // Perform fading out
        bool waitForFadeOut = true;
        TweenAlpha fadeOutTween = TweenAlpha.Begin(notificationGO, NOTIFICATION_FADE_OUT_DURATION, 0f);
        EventDelegate.Add(fadeOutTween.onFinished, () => { waitForFadeOut = false; }, true);

        // Wait until fade out finishes
        while (waitForFadeOut)
            yield return null;

        // Restart the notification element
        GetNotificationsPoolForType(task.toDoTask.type).addElement(task.notification);

        // Add task to pool for clearing
        tasksPool.addElement(task.toDoTask);
        // Removed last, so Update keeps repositioning a targeted label until its fade-out has
        // ended.
        tasksInProgress.Remove(task);
    }

    /// <summary>
    /// Returns null for a type with no pool; Awake registers all six types.
    /// </summary>
    private FPool<Notification> GetNotificationsPoolForType(NotificationType type)
    {
        FPool<Notification> p;
        if (notificationsPools.TryGetValue(type, out p))
            return p;

        return null;
    }

    #endregion

    #region Pool
    private Notification CreateNewScoreNotification()
    {
        return NotificationsPoolCreateNewElement(scoreEarnedNotificationPrefab);
    }

    private Notification CreateNewComboScoreNotification()
    {
        return NotificationsPoolCreateNewElement(comboScoreNotificationPrefab);
    }

    private Notification CreateNewHealthNotification()
    {
        return NotificationsPoolCreateNewElement(healthGainedNotificationPrefab);
    }

    private Notification CreateNewCrystalNotification()
    {
        return NotificationsPoolCreateNewElement(crystalFoundNotificationPrefab);
    }

    private Notification CreateNewMessageNotification()
    {
        return NotificationsPoolCreateNewElement(messageNotificationPrefab);
    }

    private Notification CreateNewRobotLootNotification()
    {
        return NotificationsPoolCreateNewElement(robotLootNotificationPrefab);
    }

    /// <summary>
    /// The prefab must have a direct child named "Container", which is the part that drifts. The
    /// whole object fades, and the first UILabel found supplies the text and prefix.
    /// </summary>
    private Notification NotificationsPoolCreateNewElement(GameObject prefab)
    {
        Notification element = new Notification();
        element.gameObject = GameObjectFactory.InstantiateWithDebug(prefab) as GameObject;
        element.moveAnimationContainer = element.gameObject.transform.Find("Container").gameObject;
        element.moveAnimationContainerOrgPosition = element.moveAnimationContainer.transform.localPosition;
        element.valueLabel = element.gameObject.FindComponentInHierarchy<UILabel>();
        element.gameObject.SetActive(false);

        // The prefab's authored label text becomes the prefix, e.g. "+" or "x".
        if (element.valueLabel != null)
            element.prefix = element.valueLabel.text;

        return element;
    }

    private void NotificationsPoolPrepareElement(Notification notification)
    {
        if (notification.gameObject != null)
            notification.gameObject.SetActive(true);
    }

    private void NotificationPoolResetElement(Notification notification)
    {
        if (notification.gameObject != null)
            notification.gameObject.SetActive(false);

    }

    private void NotificationPoolDestroyElement(Notification notification)
    {
        if (notification.gameObject != null)
            Destroy(notification.gameObject);

        notification.gameObject = null;
        notification.valueLabel = null;
    }

    private ToDoTask TasksPoolCreate()
    {
        return new ToDoTask();
    }

    /// <summary>
    /// Zeroing here lets ScheduleTask add changes onto a reused task with +=.
    /// </summary>
    private void TasksPoolPrepareToUse(ToDoTask task)
    {
        task.value = 0f;
    }
    #endregion
    #region Coordinates convertion and UI utils
    /// <summary>
    /// Projects a world point through the main camera to screen pixels, then into the UI camera's
    /// world space. The depth is zeroed so it does not carry over from the main camera.
    /// </summary>
    Vector2 ConvertFromGameplayToUISpace(Vector3 worldPosition)
    {
        Vector3 screenCoords = CameraSelection.getMainCamera().WorldToScreenPoint(worldPosition);
        screenCoords.z = 0.0f;
        Camera cameraUI = CameraSelection.getUIGameplayCamera();

        return cameraUI.ScreenToWorldPoint(screenCoords);
    }

    /// <summary>
    /// Computed on the first call, then cached in cameraBounds and reused by every later call.
    /// </summary>
    private void UpdateCameraBounds()
    {
        if (cameraBoundsValid)
            return;

        cameraBoundsValid = true;

        var camera = CameraSelection.getUIGameplayCamera();
        var screenHeight = camera.pixelHeight;

        // Converts the margin-inset screen corners into UI world space. Right and top margins are
        // subtracted from the full pixel size.
        Vector2 hudBoundsMin = camera.ScreenToWorldPoint(new Vector2(SCREEN_MARGIN_PERCENT_LEFT * screenHeight, SCREEN_MARGIN_PERCENT_BOTTOM * screenHeight));
        Vector2 hudBoundsMax = camera.ScreenToWorldPoint(new Vector2(camera.pixelWidth - SCREEN_MARGIN_PERCENT_RIGHT * screenHeight, camera.pixelHeight - SCREEN_MARGIN_PERCENT_TOP * screenHeight));
        // Builds the box from its two corners. Abs keeps the size positive even if the UI camera's
        // axes flip the corner order.
        cameraBounds = new Bounds((hudBoundsMin + hudBoundsMax) / 2f, (hudBoundsMax - hudBoundsMin).Abs());
    }
    #endregion
}
