using UnityEngine;

/// <summary>
/// Class containing logical information about the Objective in the game.
/// </summary>
public class ObjectivesStatusDestroyObjects : IObjectiveStatus
{
    /// <summary>
    /// Amount of generators left to destroy.
    /// </summary>
    private sInt _generatorCounter;

    /// <summary>
    /// Amount of hybrids left to destroy.
    /// </summary>
    private sInt _hybridCounter;
    
    /// <summary>
    /// Amount of humans left to free.
    /// </summary>
    private sInt _humanCounter;

    /// <summary>
    /// Amount of lamps left to destroy.
    /// </summary>
    private sInt _lightObjectCounter;

    /// <summary>
    /// Initializes a new instance of the <see cref="ObjectivesStatusDestroyObjects"/> class.
    /// You must take care that this counters are equal or greater to zero!
    /// </summary>
    /// <param name="pAmountHybridsToKill">The amount of hybrids to kill to win.</param>
    /// <param name="pAmountOfGeneratorsToDestroy">The amount of generators to destroy.</param>
    /// <param name="pAmountOfFreedHumans">The amount of freed humans.</param>
    /// <param name="pLightObjectsToDestroy">The amount of lamps to destroy.</param>
    public ObjectivesStatusDestroyObjects(int pAmountHybridsToKill, int pAmountOfGeneratorsToDestroy, int pAmountOfFreedHumans, int pLightObjectsToDestroy)
    {
        // Counters are stored as given; a negative start value already counts as reached, so that
        // goal is met from the beginning.
        _hybridCounter = pAmountHybridsToKill;
        _generatorCounter = pAmountOfGeneratorsToDestroy;
        _humanCounter = pAmountOfFreedHumans;
        _lightObjectCounter = pLightObjectsToDestroy;
    }

    /// <summary>
    /// Checks if player won level. 
    /// In this case we have Win status only if all hybrids, generators, humans and lamps are 0 or below.
    /// </summary>
    public bool checkIfPlayerWonLevel()
    {
        // Counters keep decreasing past zero on extra kills, so the check is "at or below zero"
        // rather than equality; a level with all four counts at zero is won immediately.
        return _generatorCounter <= 0 && _hybridCounter <= 0 && _humanCounter <= 0 && _lightObjectCounter <= 0;
    }

    /// <summary>
    /// Checks if player lose. In this case no lose!
    /// </summary>
    public bool checkIfPlayerLose()
    {
        // This objective type has no fail condition, so losing must be decided elsewhere.
        return false;
    }

    /// <summary>
    /// Decreases the generator counter.
    /// </summary>
    public void decreaseGeneratorCounter()
    {
        // No lower bound: extra destroyed generators drive the counter negative, which still reads
        // as complete.
        _generatorCounter--;
    }

    /// <summary>
    /// Decreases the number of freed humans.
    /// </summary>
    public void decreaseHumanCounter()
    {
        _humanCounter--;
    }

    /// <summary>
    /// Decreases the number of hybrids to destroy.
    /// </summary>
    public void decreaseHybridCounter()
    {
        _hybridCounter--;
    }

    /// <summary>
    /// Decreases the number of lamps to destroy
    /// </summary>
    public void decreaseLightObjectCounter()
    {
        _lightObjectCounter--;
    }
}
