using System;
using System.Collections.Generic;

/// <summary>
/// A pool of reusable elements. getElement hands out a kept element (or, when none is kept, the
/// one that the empty-pool function creates) and addElement takes one back. The actions are
/// optional: onHide runs when an element is taken back, onUse when it is handed out, onErase for
/// each element erase removes.
/// </summary>
public class FPool<T>
{
    private readonly List<T> _elements;
    private readonly Func<T> _actionWhenPoolIsEmpty;
    private readonly Action<T> _actionOnHide;
    private readonly Action<T> _actionOnUse;
    private readonly Action<T> _actionOnErase;
    private readonly int _capacity;

    public FPool(Func<T> pActionWhenPoolIsEmpty, Action<T> pActionOnHide, int pCapacity)
        : this(pActionWhenPoolIsEmpty, pActionOnHide, null, null, pCapacity)
    {
    }

    public FPool(Func<T> pActionWhenPoolIsEmpty, Action<T> pActionOnHide, Action<T> pActionOnUse, int pCapacity)
        : this(pActionWhenPoolIsEmpty, pActionOnHide, pActionOnUse, null, pCapacity)
    {
    }

    public FPool(Func<T> pActionWhenPoolIsEmpty, Action<T> pActionOnHide, Action<T> pActionOnUse, Action<T> pActionOnErase, int pCapacity)
    {
        _actionWhenPoolIsEmpty = pActionWhenPoolIsEmpty;
        _actionOnHide = pActionOnHide;
        _actionOnUse = pActionOnUse;
        _actionOnErase = pActionOnErase;
        _capacity = pCapacity;
        _elements = new List<T>(pCapacity > 0 ? pCapacity : 0);
    }

    /// <summary>
    /// Fills the pool up to its capacity with new elements from the empty-pool function.
    /// </summary>
    public void allocPoolElements()
    {
        if (_actionWhenPoolIsEmpty == null)
            return;

        while (_elements.Count < _capacity)
            addElement(_actionWhenPoolIsEmpty());
    }

    public void addElement(T pElement)
    {
        if (_actionOnHide != null)
            _actionOnHide(pElement);

        _elements.Add(pElement);
    }

    /// <summary>
    /// The last element taken back, or a new one from the empty-pool function (default when the
    /// pool has none).
    /// </summary>
    public T getElement()
    {
        T lElement;
        if (_elements.Count > 0)
        {
            lElement = _elements[_elements.Count - 1];
            _elements.RemoveAt(_elements.Count - 1);
        }
        else if (_actionWhenPoolIsEmpty != null)
        {
            lElement = _actionWhenPoolIsEmpty();
        }
        else
        {
            return default(T);
        }

        if (_actionOnUse != null && lElement != null)
            _actionOnUse(lElement);

        return lElement;
    }

    public bool contain(T pElement)
    {
        return _elements.Contains(pElement);
    }

    public int CountElements()
    {
        return _elements.Count;
    }

    /// <summary>
    /// Removes every kept element; with pDestroyElements, kept engine objects (or the objects of
    /// kept components) are destroyed as well.
    /// </summary>
    public void erase(bool pDestroyElements)
    {
        T[] lElements = _elements.ToArray();
        _elements.Clear();

        foreach (T lElement in lElements)
        {
            if (_actionOnErase != null)
                _actionOnErase(lElement);

            if (!pDestroyElements)
                continue;

            UnityEngine.Component lComponent = lElement as UnityEngine.Component;
            UnityEngine.Object lObject = lElement as UnityEngine.Object;
            if (lComponent != null)
                UnityEngine.Object.Destroy(lComponent.gameObject);
            else if (lObject != null)
                UnityEngine.Object.Destroy(lObject);
        }
    }
}
