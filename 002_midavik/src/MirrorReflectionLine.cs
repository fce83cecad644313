/*
 * Draws a dotted preview of a reflected shot and provides the shared ray cast. makeConnection
 * attaches the preview to the player and a chosen mirror. Each Update empties the particle
 * emitter, checks that a straight ray from the player reaches that mirror, and checks that
 * withoutWallsBetweenObjects finds a chain ending on an Enemy or MoveableObjectOnFire within
 * MirrorControl.fireRange. Only then does showLine lay particle segments along each leg.
 * getObjectOnPathMirrorReflection is the static ray cast that MirrorControl also uses for its path
 * checks and beam targets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MirrorReflectionLine : MonoBehaviour {
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- public variables for only internal mechanism ---------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------

    [HideInInspector]
    public bool pathExist;

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- private variables ----------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------

    private float _particleDensity;
    /// <summary>
    /// Scratch copy of the emitter's particles, rebuilt for each segment; Particle is a struct, so
    /// edits take effect only when the array is written back.
    /// </summary>
    private List<Particle> _particles;
    private Transform _selectedMirror;

    /// <summary>
    /// Layer mask passed to every ray cast in this class.
    /// </summary>
    private static int _layerMask = -2360833;

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- BaseMethodes ---------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    
    public void makeConnection(Transform player, Transform selectedMirror) {
        // Parenting to the player keeps the line's origin on the player as it moves.
        transform.position = player.position;
        transform.parent = player;
        _selectedMirror = selectedMirror;

        // Three particles per unit of length; emission is off, so particles come only from the
        // Emit calls in showReflectionLine, up to 5000.
        _particleDensity = 3;
        particleEmitter.emit = false;
        particleEmitter.maxEmission = 5000;
        particleEmitter.maxSize = 0.5f;
        particleEmitter.minSize = 0.5f;
    }

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- event methodes -------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    public static GameObject getObjectOnPathMirrorReflection(Vector3 sourcePosition, Vector3 direction) {
        RaycastHit hit;
        // Rays are cast flat from a height truncated to a multiple of 5 (y 7.3 gives 5) plus the
        // level offset: first 0.18 above it, then 0.12 below, then 0.28 above. The first hit wins,
        // and its collider's GameObject, not the root, is returned; null means all three missed.
        float proposedSourceY = (int)(sourcePosition.y / 5) * 5;
        sourcePosition.y = proposedSourceY + LevelGridControl.CURRENT_LEVEL_ADD_Y + 0.18f;
        direction.y = 0;
        // Casts have no length limit; callers apply fireRange themselves.
        if (Physics.Raycast(sourcePosition, direction, out hit, float.PositiveInfinity, _layerMask)) {
            return hit.transform.gameObject;
        }
        sourcePosition.y -= 0.3f;
        if (Physics.Raycast(sourcePosition, direction, out hit, float.PositiveInfinity, _layerMask)) {
            return hit.transform.gameObject;
        }
        sourcePosition.y += 0.4f;
        if (Physics.Raycast(sourcePosition, direction, out hit, float.PositiveInfinity, _layerMask)) {
            return hit.transform.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Same reflection test as MirrorControl.pathExist, but from the source's real height and
    /// without a cycle list or distance. It draws the source-to-mirror segment, then recurses into
    /// a hit mirror or draws the final segment to whatever root was hit.
    /// </summary>
    private void showLine(Transform fromObject, Transform toObject, int part) {
        Vector3 reflectDir;
        Vector3 fromPosition = fromObject.position;
        Transform surface = toObject.Find("surface");
        reflectDir = Vector3.Reflect(toObject.position - fromPosition, surface.forward);
        reflectDir.y = 0;
        if (Vector3.Angle(reflectDir, surface.forward) > 84f) { return; }
        
        GameObject rayReflection = getObjectOnPathMirrorReflection(toObject.position, reflectDir);

        if (rayReflection == null) {
            return;
        }
        GameObject curGameObject = rayReflection;
        // Climbs to the top-level parent, the same object as transform.root.
        while (curGameObject.transform.parent != null) {
            curGameObject = curGameObject.transform.parent.gameObject;
        }

        showReflectionLine(fromObject.transform.position, toObject.transform.position, part);
        if (curGameObject.GetComponent<MirrorControl>() != null) {
            showLine(toObject, curGameObject.transform, part += 1);
        } else {
            showReflectionLine(toObject.transform.position, curGameObject.transform.position, part += 1);
        }
    }

    /// <summary>
    /// Called by MirrorControl to hide the preview by removing the whole GameObject.
    /// </summary>
    public void onDestroy() {
        Destroy(gameObject);
    }
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- publicPrivateMethodes ------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------

    private int getAmountOfParticles(Vector3 a, Vector3 b) {
        float distance = Vector3.Distance(a, b);
        // For example 10.5 units at density 3 gives 31 particles after truncation.
        return (int)(distance * _particleDensity);
    }

    private void showReflectionLine(Vector3 fromPoint, Vector3 toPoint, int part) {
        int amountOfParticles = getAmountOfParticles(fromPoint, toPoint);
        // The freshly emitted particles are taken to be at the end of the array, at indices from
        // the old count up to i.
        int i = particleEmitter.particles.Length + amountOfParticles;
        particleEmitter.Emit(amountOfParticles);
        _particles = new List<Particle>(particleEmitter.particles);

        Particle tempParticle;
        float t = 0;
        // t steps by 1/n from 0, so with n 4 the points sit at 0, 0.25, 0.5 and 0.75 of the
        // segment and none lands on toPoint. n 0 skips the loop, and the break stops early if
        // fewer particles came back than were asked for.
        for (int start = i - amountOfParticles; start < i; start++) {
            if (start >= _particles.Count) { break; }
            tempParticle = _particles[start];
            tempParticle.position = Vector3.Lerp(fromPoint, toPoint, t);
            t += 1f / amountOfParticles;
            _particles[start] = tempParticle;
        }

        // Writing the array back is what actually moves the particles.
        particleEmitter.particles = _particles.ToArray();
    }

    /// <summary>
    /// Like MirrorControl.pathExist, adds up distance and fails past fireRange; distance is
    /// passed by value, so each step gets its own running sum.
    /// </summary>
    public bool withoutWallsBetweenObjects(Transform fromObject, Transform toObject, List<Transform> allPrevMirrorsParam, float distance) {
        Vector3 reflectDir;
        Vector3 fromPosition = fromObject.position;
        // The source height is the level offset plus 0.1, where MirrorControl.pathExist uses a
        // fixed 2.3.
        fromPosition.y = LevelGridControl.CURRENT_LEVEL_ADD_Y + 0.1f;
        Transform surface = toObject.Find("surface");
        reflectDir = Vector3.Reflect(toObject.position - fromPosition, surface.forward);
        reflectDir.y = 0;
        if (Vector3.Angle(reflectDir, surface.forward) > 84f) { return false; }

        GameObject objectOnPath = getObjectOnPathMirrorReflection(toObject.position, reflectDir);
        GameObject curGameObject = objectOnPath;
        if (curGameObject == null) {
            return false;
        }
        if (curGameObject != null) {
            while (curGameObject.transform.parent != null) {
                curGameObject = curGameObject.transform.parent.gameObject;
            }
        }

        // Same cycle guard as MirrorControl.pathExist: each source is listed before recursing.
        if (allPrevMirrorsParam.IndexOf(fromObject) != -1) {
            return false;
        }

        distance += Vector3.Distance(fromObject.transform.position, toObject.transform.position);
        // Fails as soon as the running sum passes the range, before looking at what was hit.
        if (distance > MirrorControl.fireRange) { return false; }
        if (curGameObject.GetComponent<MirrorControl>() != null) {
            allPrevMirrorsParam.Add(fromObject);
            return withoutWallsBetweenObjects(toObject, curGameObject.transform, allPrevMirrorsParam, distance);
        } else {
            // Only the tag decides the end here; canShot is not consulted as it is in
            // MirrorControl.pathExist.
            if (curGameObject.tag == "MoveableObjectOnFire" || curGameObject.tag == "Enemy") {
                distance += Vector3.Distance(toObject.transform.position, curGameObject.transform.position);
                return distance <= MirrorControl.fireRange;
            }
        }
        return false;
    }

    void Update() {
        // Destroy is deferred, so the rest of this Update still runs on game over.
        if (GameGlobalVariables.GAME_OVER) { Destroy(gameObject); }
        if (_selectedMirror == null) { return; }
        // The emitter is emptied every frame, so the line is either redrawn from scratch or not
        // shown at all.
        particleEmitter.particles = new Particle[0];
        // The direct ray must hit the mirror's own GameObject; a hit on one of its children or on
        // anything in between hides the line for this frame.
        if (getObjectOnPathMirrorReflection(transform.position, _selectedMirror.position - transform.position) != _selectedMirror.gameObject) { return; }
        if (!withoutWallsBetweenObjects(transform, _selectedMirror, new List<Transform>(), 0)) { return; }
        showLine(transform, _selectedMirror, 0);
    }

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- OverwritteableMethodes -----------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------

    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----- getter/setter --------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
    //----------------------------------------------------------------------------------------------------------
}
