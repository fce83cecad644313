/// <summary>
/// Marks the component that controls a human (NPC) of the level.
/// </summary>
public interface INPCControl
{
}
