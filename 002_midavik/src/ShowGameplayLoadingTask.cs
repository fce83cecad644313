/*
 * Loads the gameplay loader scene and finds its controller one second later. It completes once the
 * controller reports ready or a two-second watchdog runs out, whichever comes first.
 */
using System.Timers;
using UnityEngine;


public class ShowGameplayLoadingTask : MonoBehaviour, ITask
{
    public event OnTaskDelegate complete;
    public event OnTaskDelegate fail;
    

    protected Timer watchdog;
    protected GameplayLoaderController controller;
    /// <summary>
    /// Written on the timer's thread-pool thread and read in Update, hence volatile.
    /// </summary>
    private volatile bool watchdogElapsed;
    private bool finalised;

    public void Execute()
    {
        Application.LoadLevel(Scenes.SCENE_GAMEPLAY_LOADER);
        // Invoked by name, so the lookup runs one second after the scene load is requested.
        Invoke("CollectElements", 1f);
    }

    void CollectElements()
    {
        
        controller = Main.FindGameObject("GameplayLoader").GetComponent<GameplayLoaderController>();

        if (controller.isReady)
        {
            FinaliseReadyState();
        }
        else
        {
            controller.onReady += OnCtrlReady;
            watchdog = new Timer(2000.0);
            watchdog.AutoReset = false;
            watchdog.Start();
            // Elapsed fires once; Update picks it up on the main thread.
            watchdog.Elapsed += new ElapsedEventHandler(OnTimerElapsed);
        }

    }

    private void OnTimerElapsed(object sender, ElapsedEventArgs e)
    {
        // Only sets the flag, because FinaliseReadyState touches Unity objects and must run on the
        // main thread.
        watchdogElapsed = true;
    }

    private void Update()
    {
        if (watchdogElapsed)
        {
            watchdogElapsed = false;
            FinaliseReadyState();
        }
    }

    private void OnCtrlReady(GameplayLoaderController obj)
    {   
        FinaliseReadyState();
    }
    
    private void FinaliseReadyState()
    {
        // The ready event and the watchdog can both arrive. This guard makes complete fire once,
        // and the teardown detaches the event and closes the timer.
        if (finalised)
        {
            return;
        }
        finalised = true;

        if (controller != null)
        {
            controller.onReady -= OnCtrlReady;
        }

        if (watchdog != null)
        {
            watchdog.Close();
            watchdog = null;
        }

        complete(this);
        GameObject.Destroy(this);
    }
}
