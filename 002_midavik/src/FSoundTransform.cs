/// <summary>
/// Local settings of one played sound; volume scales the sound (1 is full volume).
/// </summary>
public class FSoundTransform
{
    public float volume = 1f;

    public FSoundTransform()
    {
    }
}
