/*
 * Pairs a screen identifier with an optional parameter Hashtable; the one-argument constructor
 * leaves data null.
 */
using UnityEngine;
using System.Collections;

public class ScreenData
{
    public Screens name;
    public Hashtable data;
    public bool cleanHistory;

    public ScreenData(Screens name)
    {
        this.name = name;
        this.data = null;
    }

    public ScreenData(Screens name, Hashtable data)
    {
        this.name = name;
        this.data = data;
    }
}
