/*
 * MonoBehaviour base that tracks how long it has been paused, so delayed actions can be pushed
 * back by the paused time. The isPaused setter stamps when a pause starts and, on unpause, adds
 * the elapsed time to a running total. FMP_StartCoroutine compares that total before and after its
 * wait.
 */
using UnityEngine;
using System.Collections;

public class FMonoPausable : MonoBehaviour
{
    protected float _timeStampSinceLastPause = 0;
    protected float _timeElapsedOnPauseAlready = 0f;
    
    protected bool _isPaused = false;
    public bool isPaused
    {
        get{ return _isPaused; }
        set
        {
            _isPaused = value;
            if (_isPaused)
            {
                _timeStampSinceLastPause = Time.time;
            }
            else
            {
                // A zero stamp means no pause has been recorded since the last reset, so nothing
                // is added.
                if (_timeStampSinceLastPause == 0)
                    return;
                        
                // For example, pausing at Time.time 5.0 and unpausing at 7.5 adds 2.5.
                _timeElapsedOnPauseAlready += (Time.time - _timeStampSinceLastPause);
            }
        }
    }

    public void resetPauseParams()
    {
        _timeStampSinceLastPause = 0;
        _timeElapsedOnPauseAlready = 0f;  
        _isPaused = false;
    }

    protected virtual void handlePause(CustomEvent e)
    {
        if (gameObject == null ||  (gameObject.activeSelf == false))
            return;
        
        if (!(e is PauseEvent))
        {
            Debug.LogError("This should be PasueEvent!");
        }

        PauseEvent lPE = (PauseEvent)e;
        
        if (lPE.isPaused)
        {
            isPaused = true;
        }
        else
        {
            isPaused = false;
        }
    }

    public virtual void FMP_StartCoroutine(ActionOnEndCoroutine pActionOnEndCoroutine, float pDelay)
    {
        StartCoroutine(executeCoroutine(pActionOnEndCoroutine, pDelay));
    }

    private IEnumerator executeCoroutine(ActionOnEndCoroutine pActionOnEndCoroutine, float pDelay)
    {
        float timeElapsedPreviously = _timeElapsedOnPauseAlready;
        yield return new WaitForSeconds(pDelay);

        while (isPaused)
            yield return null;

        // Pause time that fell inside the wait is waited again as a further delay, capped at
        // pDelay. With pDelay 3 and 1.2 seconds paused, the action is rescheduled 1.2 seconds
        // later; with 5 seconds paused, only 3. With no pause it runs now.
        float lCorrectDelayToAdd = _timeElapsedOnPauseAlready - timeElapsedPreviously;
        if (lCorrectDelayToAdd > pDelay)
            lCorrectDelayToAdd = pDelay;

        if (lCorrectDelayToAdd > 0)
        {
            FMP_StartCoroutine(pActionOnEndCoroutine, lCorrectDelayToAdd);
        }
        else
        {
            pActionOnEndCoroutine();
        }
    }


    public delegate void ActionOnEndCoroutine();
}
