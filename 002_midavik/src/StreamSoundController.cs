using System.Collections.Generic;
using UnityEngine;

/**
 * @class	StreamSoundController
 * 
 * @brief	Stream sound controller.
 *          Controls one or more sound objects which are defined in
 *          a FScript. The script can have different repeat modes,
 *          loops and the script can be incomplete; this means
 *          another script can be inserted while the first is playing.
 */

public class StreamSoundController {
	public const string URL_AUDIO = "Music/Gameplay/";
	
    private FScheduler _streamScheduler;

    private static Dictionary<string, float> _musicVolumesDict = new Dictionary<string, float>();
    
    public StreamSoundController()
    {
        _streamScheduler = null;
    }

    public FScheduler getStreamScheduler()
    {
        return _streamScheduler;
    }

    private void initByLevelEditorData(string pDec)
    {
        // Data format: a header, then one entry per sound separated by '*'; each entry is
        // "name,delay,repeats", URL-escaped. The header's second comma field is a bit-flag
        // integer.
        string[] lParts = pDec.Split(new string[] { "*" }, System.StringSplitOptions.RemoveEmptyEntries);
        string[] lInnerParts = null;
        string[] lHeaderParts = lParts[0].Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);

        StreamSoundAction lSsa = null;
        int lSoundRepeats = -1;
        float lSoundDelay = -1f;

        int lHeaderValue = 0;
        // A missing or unparsable flags field counts as 0: play in order, no loop.
        if (!(lHeaderParts.Length > 1 && int.TryParse(lHeaderParts[1], out lHeaderValue)))
        {
            lHeaderValue = 0;
        }
        bool[] lHeaderBits = PropertiesController.intToByteArray(lHeaderValue);
        // Bit 0 selects shuffled order, bit 1 makes the schedule loop.
        bool isRandom = lHeaderBits[0];
        bool loop = lHeaderBits[1];

		//we have to store the ambient music in extra action as we need to make it a little louder
		float lVolume = (LevelGridControl.getInstance().levelName == "tutorial_3") ? StreamSoundAction.VOLUME_INCREASED : StreamSoundAction.VOLUME_DEFAULT;

        if (isRandom == false)
        {
            _streamScheduler = FScheduler.createScheduler(false, loop);
            for (int i = 1; i < lParts.Length; i++)
            {
				lInnerParts = lParts[i].Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);

                // Each entry needs three comma fields or indexing throws; repeats default to 1 and
                // delay to 0 when they cannot be parsed.
                if (!int.TryParse(WWW.UnEscapeURL(lInnerParts[2]), out lSoundRepeats))
                {
                    lSoundRepeats = 1;
                }

                if (!float.TryParse(WWW.UnEscapeURL(lInnerParts[1]), out lSoundDelay))
                {
                    lSoundDelay = 0.0f;
                }

                string lAudioName = WWW.UnEscapeURL(lInnerParts[0]);

				lSsa = new StreamSoundAction(URL_AUDIO + lAudioName, lAudioName, lSoundRepeats, lSoundDelay, true, lVolume);
				
                _streamScheduler.addAction(lSsa);
            }
        }
        else
        {
            _streamScheduler = FScheduler.createScheduler(true, loop);
            int lRandom = 0;
            // Copies the entries without the header, then takes one at random and removes it until
            // none are left, giving each sound once in a shuffled order.
            List<string> lDeepCopy = new List<string>(lParts);
            lDeepCopy.RemoveAt(0);
            while (lDeepCopy.Count > 0)
            {
                lRandom = Random.Range(0, lDeepCopy.Count);
                lInnerParts = lDeepCopy[lRandom].Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
                if (!int.TryParse(WWW.UnEscapeURL(lInnerParts[2]), out lSoundRepeats))
                {
                    lSoundRepeats = 1;
                }
                if (!float.TryParse(WWW.UnEscapeURL(lInnerParts[1]), out lSoundDelay))
                {
                    lSoundDelay = 0.0f;
                }

                string lAudioName = WWW.UnEscapeURL(lInnerParts[0]);
				// In a looping shuffle each track's repeats are set to 999, so one track can run
				// for a very long time.
				lSsa = new StreamSoundAction(URL_AUDIO + lAudioName, lAudioName, (loop ? 999 : lSoundRepeats), lSoundDelay, false, lVolume);
				
                _streamScheduler.addAction(lSsa);
                lDeepCopy.RemoveAt(lRandom);
            }
        }
    }
	
	public void waitAndLoadData(string pData)
	{
		// Wraps the data in an event so it goes through the same handler as a timer event; loading
		// happens at once, with no wait.
		CustomEvent lEvent = new CustomEvent("e_timer_complete");
		lEvent.addData(pData);
		
		handleInit(lEvent);
	}

    /**
       @brief	Executes the initialize stream sound controller by level editor data operation.
       @param	e    if the init command comes with a script. Contains a special pattern.
    */

    private void handleInit(CustomEvent e)
    {
		string lEditorData = (string)e.getDataAt(0);

		initByLevelEditorData(lEditorData);
    }

    /**
       @brief Fade out.
       @param	pEnable     true to pause, false to resume
    */
    public void fadeOut(bool pEnable)
    {
        if (_streamScheduler != null)
        {
            if (pEnable)
            {
                // "Fade out" here is a plain pause or resume of the scheduler.
                _streamScheduler.pause();
            }
            else
            {
                _streamScheduler.resume();
            }
        }
    }

    /**
       @brief Performs the stream 
    */
    public void perform()
    {
        // Nothing happens until level data has built a scheduler.
        if (_streamScheduler == null)
        {
            return;
        }

        _streamScheduler.startPerform(true);
    }

	public static void appendVolumeFactorForMusic(string pSoundName, float pFactor)
	{
		if (_musicVolumesDict == null)
		{
			_musicVolumesDict = new Dictionary<string, float>();
		}

		// The first factor given for a name is kept; later calls for the same name are ignored.
		if (!_musicVolumesDict.ContainsKey(pSoundName))
		{
			_musicVolumesDict.Add(pSoundName, pFactor);
		}
	}

	public static float getVolumeFactorForMusic(string pSoundName)
	{
		if (_musicVolumesDict == null || !_musicVolumesDict.ContainsKey(pSoundName))
		{
			// Names that have no factor get the increased volume, not the default.
			return StreamSoundAction.VOLUME_INCREASED;
		}

		return _musicVolumesDict[pSoundName];
	}
	
}
