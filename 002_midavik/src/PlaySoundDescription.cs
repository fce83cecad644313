/// <summary>
/// The command to play the sound soundId (an AudioClip under Resources/Sounds/) as described.
/// </summary>
public class PlaySoundDescription : CommandDescription
{
    public string soundId;
    public FPlaySoundDescription description;

    public PlaySoundDescription(string pSoundId, FPlaySoundDescription pDescription)
    {
        soundId = pSoundId;
        description = pDescription;
    }
}
