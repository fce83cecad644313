/*
 * Draws a Connect button that sends "ConnectToPlaySertivce" to this game object's components, and
 * logs the connect and disconnect events it receives back.
 */
using System;
using UnityEngine;

[Serializable]
public class JSUseExample :
    MonoBehaviour
{
    public virtual void OnGUI()
    {
        if (GUI.Button(new Rect(10, 70, 200, 70), "Connect"))
            this.gameObject.SendMessage("ConnectToPlaySertivce");
    }

    public virtual void PlayerConnectd()
    {
        Debug.Log("Player Connected Event received");
    }

    public virtual void PlayerDisconected()
    {
        Debug.Log("Player Disconected Event received");
    }
}
