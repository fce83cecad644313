/*
 * Stands in for a remote call: Execute waits _remoteResponseTime seconds via Invoke, then
 * remoteSuccess raises complete and removes this component.
 */
using UnityEngine;

public class MOCKUPRemoteCommunication : MonoBehaviour, ITask
{
    public event OnTaskDelegate complete;
    public event OnTaskDelegate fail;

    public float _remoteResponseTime = 0.25f;


    void Awake()
    {
    }

    void OnDestroy()
    {
    }

    public void Execute()
    {
        Invoke("remoteSuccess", _remoteResponseTime);
    }

    private void remoteSuccess()
    {
        complete(this);
        GameObject.Destroy(this);
    }
    
}
