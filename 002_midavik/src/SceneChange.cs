/*
 * Changes the scene additively through MTSceneManager while input buttons are disabled, and
 * reports completion when the transition out finishes. Execute adds a fade transition to the
 * facade object when fadeTime is positive, or a NoTransiction otherwise, and hooks clearTransition
 * to its finishOutHandler. clearTransition raises complete, re-enables the buttons and destroys
 * both the transition and this task.
 */
using UnityEngine;

/// <summary>
/// A simple task that changes the current scene and removes itself with events
/// </summary>
public class SceneChange : MonoBehaviour, ITask
{
    [HideInInspector]
    public string newScene;
    [HideInInspector]
    public float fadeTime = 1f;

    private MTSceneManager _sceneManager;
    private MTButtonManager _buttonManager;
    private ITransition _transition;

    public bool asynch = true;

    public event OnTaskDelegate complete;
    public event OnTaskDelegate fail;

    private GameObject _facadeObject;

    // Use this for initialization
    void Awake()
    {
        // Managers are cached from the facade object, so that object must exist before this
        // component wakes.
        _facadeObject       = Facade.InstanceFacadeGameObject;
        
        _sceneManager       = _facadeObject.GetComponent<MTSceneManager>();
        _buttonManager      = _facadeObject.GetComponent<MTButtonManager>();
    }

    void OnDestroy()
    {
        _sceneManager       = null;
        _buttonManager      = null;
        _facadeObject       = null;
    }

    public void Execute()
    {
        _buttonManager.enabled = false;

        if (fadeTime > 0)
        {
            SceneFadeTranstion fader    = _facadeObject.AddComponent<SceneFadeTranstion>();
            fader.fadeTime              = fadeTime;
            _transition                 = fader;
        }
        else
        {
            NoTransiction fader         = _facadeObject.AddComponent<NoTransiction>();
            _transition                 = fader;
        }

        _transition.finishOutHandler    += clearTransition;

        _sceneManager.ChangeSceneAdditively(newScene, _transition, asynch);
    }

    private void clearTransition ()
    {
        if(complete != null)
        {
            complete(this);
        }

        _buttonManager.enabled = true;

        // Both transition types are components added to the facade object, so the cast yields the
        // component to destroy.
        Destroy(_transition as MonoBehaviour);
        Destroy(this);
    }
}
