/*
 * Keeps two last-in, first-out stacks of grid positions, one for steps and one for targets. Each
 * getter returns the newest entry and pops it unless pRemove is false. An empty stack yields a
 * default Int3, which cannot be told apart from a stored default position.
 */
using UnityEngine;
using System.Collections.Generic;


public class HybridStep {

    private List<Int3> _steps;
    private List<Int3> _targets;
    

    public HybridStep(GameObject pHybrid) {
        _steps = new List<Int3>();
        _targets = new List<Int3>();
    }

    public void addStep(Int3 pPos) {
        _steps.Add(pPos);
    }

    public void addTarget(Int3 pPos) {
        _targets.Add(pPos);
    }

    public Int3 getLastStep(bool pRemove = true) {
        if (_steps.Count < 1) {
            return new Int3();
        }

        Int3 _return = _steps[_steps.Count-1];
        if (pRemove)
            _steps.RemoveAt(_steps.Count-1);
        return _return;
    }

    public Int3 getLastTarget(bool pRemove = true) {
        if (_targets.Count < 1) {
            return new Int3();
        }

        Int3 _return = _targets[_targets.Count - 1];
        if (pRemove)
            _targets.RemoveAt(_targets.Count - 1);
        return _return;
    }

}
