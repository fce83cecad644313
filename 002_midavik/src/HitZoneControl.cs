/*
 * Relays mouse press and release on this object to its parent through SendMessage; a parent with
 * no matching handler is ignored.
 */
using UnityEngine;

public class HitZoneControl : MonoBehaviour {
    void OnMouseDown() {
        transform.parent.gameObject.SendMessage("OnMouseDown",SendMessageOptions.DontRequireReceiver);
    }

    void OnMouseUp() {
        transform.parent.gameObject.SendMessage("OnMouseUp",SendMessageOptions.DontRequireReceiver);
    }
}
