/// <summary>
/// A volume fade of a played sound: from fromVolume to toVolume over duration seconds; with
/// stopAtEnd the sound stops once the fade is done.
/// </summary>
public class FSoundFade
{
    public float fromVolume;
    public float toVolume;
    public float duration;
    public bool stopAtEnd;

    public FSoundFade(float pFromVolume, float pToVolume, float pDuration, bool pStopAtEnd)
    {
        fromVolume = pFromVolume;
        toVolume = pToVolume;
        duration = pDuration;
        stopAtEnd = pStopAtEnd;
    }
}
