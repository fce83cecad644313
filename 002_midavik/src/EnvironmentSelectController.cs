/*
 * Runs an environment step at startup with no button press needed. Start reads the stored
 * "environment" config into _old, hides the selection UI and runs onClick after one second.
 * onClick settles a prefix, requests a version check when it differs from the stored one,
 * highlights the matching button state and prepends the prefix to Encryptor.REMOTE_DOMAIN. A
 * dotted loading label then animates each frame while a RemoteUpdate task runs through the
 * MTTaskManager. On completion it fires OnUpdateDone once, stores the prefix back as the
 * "environment" config and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class EnvironmentSelectController : MonoBehaviour {
    const string DBNAME = "lp_recharge";

    public Garravel.NGUI.UIButtonMultiState masterState;
    public Garravel.NGUI.UIButtonMultiState stableState;
    public Garravel.NGUI.UIButtonMultiState devState;

    public UIButton masterBtn;
    public UIButton stableBtn;
    public UIButton devBtn;

    public UILabel title;
    public UILabel loading;
    public UISprite glove_img;

    /// <summary>
    /// Called at most once, because onUpdateComplete clears it right after invoking it.
    /// </summary>
    public System.Action OnUpdateDone;

    bool _loading=false;
    int _count = 0;
    /// <summary>
    /// Prefix read from the "environment" config in Start, with "development-" as the default, and
    /// compared in onClick with the prefix settled there.
    /// </summary>
    string _old;

	// Use this for initialization
    private void Start() {
        _count = 0;
        _loading = false;
        Facade.InstanceFacade.data.dataProvider.Configs.update("azf8kQeFWevagh3Q", "CONFIG_SECRET_PLACEHOLDER");
        _old = Facade.InstanceFacade.data.dataProvider.Configs.getByKey("environment", "development-").value;
        
        hideBtns();
        // Runs onClick after one second with no button press, so the update starts without user
        // input.
        Invoke("onClick", 1f);
    }

    private void Update() {
        if (!_loading) {
            return;
        }
        _count++;
        loading.text += ".";
        // The label grows by one dot per frame and is cleared once 86 frames have passed, then
        // starts over.
        if (_count == 86) {
            _count = 0;
            loading.text = string.Empty;
        }
    }

    private void hideBtns() {
        title.gameObject.SetActive(false);
        masterBtn.gameObject.SetActive(false);
        stableBtn.gameObject.SetActive(false);
        devBtn.gameObject.SetActive(false);
    }

    private void onClick() {
        hideBtns();
        glove_img.gameObject.SetActive(true);
        UIButton btn = UIButton.current;
        string _new = "-";
        if (btn == stableBtn || btn == null) {
            _new = "stable-";
        } else if (btn == devBtn )
        {
            _new = "development-";
        }
        _new = string.Empty;
        // A version check is requested only when the prefix differs from the one read from config.
        if (_old != _new) {
            _old = _new;
            Facade.InstanceFacade.data.dataProvider.checkVersion(true);
        }

        setState(_old);
        // Each call prefixes the current REMOTE_DOMAIN again, and any earlier prefix is kept.
        Encryptor.REMOTE_DOMAIN = string.Format("{0}{1}", _old, Encryptor.REMOTE_DOMAIN);
        masterBtn.enabled =false;
        stableBtn.enabled = false;
        devBtn.enabled = false;
        _loading = true;
        StartCoroutine(StartUpdate());
    }

    private IEnumerator StartUpdate() {
        MTTaskManager taskmanager = Facade.InstanceFacadeGameObject.GetComponent<MTTaskManager>();
        // Polls every 0.01 s until the task manager is idle, and only then queues the RemoteUpdate
        // task and starts the queue.
        while (!taskmanager.isIdle())
        {
            yield return new WaitForSeconds(.01f);
        }

        midavik.RemoteUpdate remoteUpdate = Facade.InstanceFacadeGameObject.AddComponent<midavik.RemoteUpdate>();
        remoteUpdate.complete += onUpdateComplete;
        taskmanager.AddTask(remoteUpdate);
        taskmanager.StartTasks();
    }

    private void onUpdateComplete(ITask task) {
        if (OnUpdateDone != null) {
            OnUpdateDone();
            OnUpdateDone = null;
        }
        // Stores the prefix that was used, so the next Start reads it back as _old.
        Facade.InstanceFacade.data.dataProvider.Configs.update("environment", _old);
        _loading = false;
        // Destroying the object triggers OnDestroy, which unhooks onClick from the three buttons.
        NGUITools.Destroy(gameObject);
    }

    private void setState(string elm) {
        // All three states are reset to off first. An unmatched prefix leaves every button off,
        // and the empty prefix lights the master button.
        masterState.StateSetIndex = 0;
        devState.StateSetIndex = 0;
        stableState.StateSetIndex = 0;
        switch (elm) {
            case "":
                masterState.StateSetIndex = 1;
                break;
            case "development-":
                devState.StateSetIndex = 1;
                break;
            case "stable-":
                stableState.StateSetIndex = 1;
                break;
        }
    }

    private void OnDestroy() {
        EventDelegate.Remove(masterBtn.onClick, onClick);
        EventDelegate.Remove(stableBtn.onClick, onClick);
        EventDelegate.Remove(devBtn.onClick, onClick);
    }
}
