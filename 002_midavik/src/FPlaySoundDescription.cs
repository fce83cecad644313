/// <summary>
/// How a sound is played: its channel ("main.music", "main.sfx"), how many times it is played,
/// an optional fade and its local settings.
/// </summary>
public class FPlaySoundDescription
{
    public string channel;
    public FSoundFade fade;
    public int loops;
    public FSoundTransform localTransform;

    public FPlaySoundDescription(string pChannel, int pLoops) : this(pChannel, null, pLoops)
    {
    }

    public FPlaySoundDescription(string pChannel, FSoundFade pFade, int pLoops)
    {
        channel = pChannel;
        fade = pFade;
        loops = pLoops;
        localTransform = new FSoundTransform();
    }
}
