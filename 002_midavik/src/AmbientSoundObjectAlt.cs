using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ambient sound handler
/// </summary>
public class AmbientSoundObjectAlt
{
    /// <summary>
    /// The sound control.
    /// </summary>
    ISoundControl _soundControl;
    
    /// <summary>
    /// Bounds of the random delay before the next ambient sound
    /// </summary>
    private int MIN_RANDOM_TIME = 5;
    /// <summary>
    /// Int Random.Range excludes the upper bound, so the delay is 5 to 24 seconds.
    /// </summary>
    private int MAX_RANDOM_TIME = 25;    

    /// <summary>
    /// Initializes a new instance of the <see cref="AmbientSoundObjectAlt"/> class.
    /// </summary>
    /// <param name="pGameObject">The game object.</param>
    /// <param name="pSoundsConfigDict">The sounds configuration dict.</param>
    /// <param name="pResourcesPath">The resources path.</param>
    public AmbientSoundObjectAlt(GameObject pGameObject,
                                                   Dictionary<string, string[]> pSoundsConfigDict,
                                                   string pResourcesPath)
    {
        _soundControl = new BaseSoundControl(pGameObject, pSoundsConfigDict, pResourcesPath);
        // Starts the loop right away with a random clip, looping on.
        _soundControl.playSound("EnvLoopSound", -1, true);        

        FTimer	lTimer	= FTimer.createTimer(UnityEngine.Random.Range(MIN_RANDOM_TIME, MAX_RANDOM_TIME), null);
        // The timer re-arms itself in OnRandomizeNextAmbientSound, so ambient sounds go on in a
        // chain.
        lTimer.addEventListener("e_timer_complete", OnRandomizeNextAmbientSound);

        GameGlobalEventDispatcher.Instance.addEventListener("sound_switch_event", handleFxSoundsSwitching);
    }


    /// <summary>
    /// Handles the fx sounds switching event.
    /// </summary>
    /// <param name="e">E.</param>
    private void handleFxSoundsSwitching(CustomEvent e)
    {
        bool value = (bool)e.getDataAt(0);
        if (value)
        {
            // The loop is unmuted and then played again, in case it was stopped while muted.
            _soundControl.muteSound("EnvLoopSound", false);
            _soundControl.playSound("EnvLoopSound", -1, true);
        }
        else
            _soundControl.muteSound("EnvLoopSound", true);
    }
    
    /// <summary>
    /// There is a need to randomize ambient sounds
    /// </summary>
    private void OnRandomizeNextAmbientSound(CustomEvent e)
    {   
        // After Clean the chain ends here, because no new timer is created.
        if (_soundControl == null)
            return;

        _soundControl.playSound("EnvAmbientSound", -1, false, true);        

        FTimer	lTimer	= FTimer.createTimer(UnityEngine.Random.Range(MIN_RANDOM_TIME, MAX_RANDOM_TIME), null);
        lTimer.addEventListener("e_timer_complete", OnRandomizeNextAmbientSound);
    }

    /// <summary>
    /// Clean this instance.
    /// </summary>
    public void Clean() 
    {
        GameGlobalEventDispatcher objRef = GameGlobalEventDispatcher.Instance;

        // The dispatcher may already be destroyed at shutdown, so this uses Unity's null test.
        if (objRef)
            objRef.removeEventListener("sound_switch_event", handleFxSoundsSwitching);

        _soundControl.Clean();
        _soundControl = null;
    }
}
