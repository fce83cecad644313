using System;

/// <summary>
/// A reference to a variable held elsewhere: reading Value calls the getter, writing it the
/// setter, so the owner's variable itself is read and changed.
/// </summary>
public class Pointer<T>
{
    private readonly Func<T> _getter;
    private readonly Action<T> _setter;

    public Pointer(Func<T> pGetter, Action<T> pSetter)
    {
        _getter = pGetter;
        _setter = pSetter;
    }

    public T Value
    {
        get { return _getter(); }
        set { _setter(value); }
    }
}
