/*
 * Base for screen controllers, whose public navigation delegates are set by other code. Init
 * registers for the crystal purchase event and calls ScreenReady once the screen is ready. Clean,
 * also run from OnDestroy, removes that listener and clears the delegates.
 */
using UnityEngine;
using System;

/// <summary>
/// Empty payload type passed through invokeCommand.
/// </summary>
public class CommandDescription
{
    public CommandDescription()
    {

    }
}

public class SimpleScreen:MonoBehaviour
{

    public Action<SimpleScreen>                 OnReady;
    public Action<ScreenData>                    transitTo;
    public Action                               toggleLoader;
    public Action<ScreenData>                   openPopup;
    public Action                               closePopup;
    public Action                               closeAllPopups;
    public Action<CommandDescription>           invokeCommand;

    protected  ScreenData                       data;
    protected  bool                             isLocked        = false;

    private bool                                _isReady        = true;

    /// <summary>
    /// Only a change from false to true raises OnReady, and _isReady is set first so handlers
    /// already read true.
    /// </summary>
    public bool isReady
    {
        get
        {
            return _isReady; 
        }
        set
        {
            if(!_isReady && value && OnReady != null)
            {
                _isReady            = value;
                OnReady(this);
            }
            _isReady = value;
        }
    }

    void OnDestroy()
    {
        Clean();
    }

    public virtual void Init(GameObject view, ScreenData data)
    {
        this.data = data;

        GameGlobalEventDispatcher   d   = GameGlobalEventDispatcher.Instance;

        d.addEventListener          ("crystalsPurchaseDone", this.CrystalsBoughtPerIAP);

        // The base PostInit marks the screen ready, so ScreenReady runs at once. A subclass that
        // sets isReady to false in PostInit defers ScreenReady until isReady becomes true.
        PostInit                   ();
        if(_isReady == true)
        {
            ScreenReady            ();
        }
        else
        {
            OnReady                += OnReadyOnce;
        }
    }

    /// <summary>
    /// Detaches itself so that ScreenReady runs once.
    /// </summary>
    private void OnReadyOnce(SimpleScreen obj)
    {
        OnReady                    -= OnReadyOnce;
        ScreenReady                ();
    }


    protected virtual void ScreenReady()
    {

    }

    public virtual void PostInit()
    {
        _isReady        = true;
        isLocked        = false;
    }

    protected virtual void CrystalsBoughtPerIAP(CustomEvent iapEvent)
    {
    }

    protected void Unlock()
    {
        isLocked = false;
    }

    /// <summary>
    /// Clears four of the delegates and removes the purchase listener; openPopup and the
    /// popup-closing delegates keep their values.
    /// </summary>
    public virtual void Clean()
    {
        transitTo      = null;
        OnReady        = null;
        invokeCommand  = null;
        toggleLoader   = null;

        GameGlobalEventDispatcher   d     = GameGlobalEventDispatcher.Instance;
        d.removeEventListener              ("crystalsPurchaseDone", this.CrystalsBoughtPerIAP);
    }
}
