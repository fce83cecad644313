using System.Collections;
using UnityEngine;

/// <summary>
/// The task that runs after gameplay is left: it frees the assets the level no longer uses, then
/// completes and removes itself.
/// </summary>
public class CleanUpGameplay : MonoBehaviour, ITask
{
    public event OnTaskDelegate complete;
    public event OnTaskDelegate fail;

    public void Execute()
    {
        StartCoroutine(cleanUp());
    }

    private IEnumerator cleanUp()
    {
        yield return Resources.UnloadUnusedAssets();
        System.GC.Collect();

        if (complete != null)
            complete(this);
        GameObject.Destroy(this);
    }
}
