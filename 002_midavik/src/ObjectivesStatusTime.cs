using UnityEngine;

/// <summary>
/// Class containing information about objectives which ask for survival time.
/// </summary>
public class ObjectivesStatusTime : IObjectiveStatus
{
    /// <summary>
    /// Remaining survival time in seconds.
    /// </summary>
    private float _time;

    /// <summary>
    /// Amount of generators left to destroy.
    /// </summary>
    private int _generatorCounter;

    /// <summary>
    /// Amount of hybrids left to destroy.
    /// </summary>
    private int _hybridCounter;

    /// <summary>
    /// Amount of humans left to free.
    /// </summary>
    private int _humanCounter;

    /// <summary>
    /// Amount of lamps left to destroy.
    /// </summary>
    private int _lightObjectCounter;

    /// <summary>
    /// Initializes a new instance of the <see cref="ObjectivesStatusTime" /> class.
    /// </summary>
    /// <param name="pTime">The time for surviving in seconds.</param>
    /// <param name="pAmountHybridsToKill">The amount of hybrids to kill to win.</param>
    public ObjectivesStatusTime(float pTime, int pAmountHybridsToKill, int pAmountOfGeneratorsToDestroy, int pAmountOfFreedHumans, int pLightObjectsToDestroy)
    {
        // Nothing in this class reduces the time, so the lose check only changes if the value was
        // already zero or below at construction.
        _time = pTime;
        _hybridCounter = pAmountHybridsToKill;
        _generatorCounter = pAmountOfGeneratorsToDestroy;
        _humanCounter = pAmountOfFreedHumans;
        _lightObjectCounter = pLightObjectsToDestroy;
    }

    /// <summary>
    /// Checks if player won level.
    /// </summary>
    public bool checkIfPlayerWonLevel()
    {
        // The win rule ignores time; surviving alone does not win, only the four counters reaching
        // zero or below.
        return _generatorCounter <= 0 && _hybridCounter <= 0 && _humanCounter <= 0 && _lightObjectCounter <= 0;
    }

    /// <summary>
    /// Checks if player lose because of time.
    /// </summary>
    public bool checkIfPlayerLose()
    {
        // Zero counts as lost, so a level created with a time of 0 is lost from the start.
        return _time <= 0f;
    }

    /// <summary>
    /// Counters may go negative; the win check treats any value at or below zero as done.
    /// </summary>
    public void decreaseGeneratorCounter()
    {
        _generatorCounter--;
    }

    public void decreaseHumanCounter()
    {
        _humanCounter--;
    }

    public void decreaseHybridCounter()
    {
        _hybridCounter--;
    }

    public void decreaseLightObjectCounter()
    {
        _lightObjectCounter--;
    }
}
