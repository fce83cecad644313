/*
 * Once Execute is called, moves the gameplay loader under the gameplay popup container, retrying
 * each frame until that container exists.
 */
using Garravel;
using UnityEngine;

public class MoveLoaderToGameplay : MonoBehaviour, ITask
{
    public event OnTaskDelegate complete;
    public event OnTaskDelegate fail;
    private bool _execute;

    public void Execute()
    {
        _execute = true;
    }

    void Update()
    {
        if (_execute)
        {
            var controller      = Main.FindGameObject("GameplayLoader").GetComponent<GameplayLoaderController>();
            var popupContainer  = Garravel.LazySingleton<GameplayePopupContainer>.Instance != null ? Garravel.LazySingleton<GameplayePopupContainer>.Instance.gameObject : null;
            
            if (popupContainer == null)
            {
                return;
            }

            // The old root is captured before reparenting. The controller is moved out first so
            // that destroying that root does not destroy the controller with it.
            var loaderRoot      = controller.transform.root.gameObject;

            controller.transform.SetParentWithoutLoosingLocalTransforms(popupContainer.transform);
            Destroy(loaderRoot);

            _execute = false;
            complete(this);
            GameObject.Destroy(this);
        }
    }
}
