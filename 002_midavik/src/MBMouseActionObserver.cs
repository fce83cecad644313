/// <summary>
/// Tells listeners when the mouse (or a tap) goes down or up on its object's collider.
/// </summary>
public class MBMouseActionObserver : FMonoBehaviour
{
    public const string ON_MOUSE_DOWN_EVENT = "on_mouse_down_event";
    public const string ON_MOUSE_UP_EVENT = "on_mouse_up_event";

    private void OnMouseDown()
    {
        dispatchEvent(ON_MOUSE_DOWN_EVENT);
    }

    private void OnMouseUp()
    {
        dispatchEvent(ON_MOUSE_UP_EVENT);
    }
}
