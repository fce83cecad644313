// Stand-in for the outside play-service plug-in's component (the game-services sign-in). It sits on
// the same object as the scripts that ask it to connect (JSUseExample sends "ConnectToPlaySertivce")
// and reports back by name: "PlayerConnectd" when the service signs the player in, "PlayerDisconected"
// when it signs the player out. No real service is reached: the player is not signed in, and the
// service says nothing, unless a test sets what the service answers (ServiceSignsIn, Disconnect).
using System;
using UnityEngine;

public class PlayServiceConnection : MonoBehaviour
{
    /// <summary>What the service answers to a connect request: false (not signed in) unless a test says otherwise.</summary>
    public static bool ServiceSignsIn;

    private bool connected;

    public bool IsConnected
    {
        get { return connected; }
    }

    public override string DescribeForHost()
    {
        return connected ? "connected" : "not connected";
    }

    public void ConnectToPlaySertivce()
    {
        Debug.Log("Play service: connect requested");
        if (!ServiceSignsIn || connected)
            return;
        connected = true;
        this.gameObject.SendMessage("PlayerConnectd", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The service signs the player out (a test's own call).</summary>
    public void Disconnect()
    {
        if (!connected)
            return;
        connected = false;
        this.gameObject.SendMessage("PlayerDisconected", SendMessageOptions.DontRequireReceiver);
    }
}
