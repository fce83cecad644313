/*
 * Static helpers for a tile grid: square-neighbourhood searches over a GroundLevel fetched from
 * the LevelGridControl singleton by level index, tile distance tests, tile-array utilities, and
 * audio and collider setup. Tiles travel as int[2] {x, y}, Int2 or Int3; the findIInteractive
 * helpers read an Int3's x and y as the tile and its z as the level index. Searches walk offsets
 * -r..r on both axes, several of them skipping the centre, and report failure with {-1,-1}, null
 * or an empty list. The static CUSTOM_PITCH is shared state that prepareAudioSource reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class GFTools
{
    /// <summary>
    /// Sentinel that, placed first in the ID array of findAllTilesAroundThisTile, makes it accept
    /// every in-level tile whatever its grid value.
    /// </summary>
    public const int OMMIT_IDS = -7;

    /// <summary>
    /// Shared pitch applied by prepareAudioSource; while it is 1.0 that method leaves a source's
    /// pitch untouched.
    /// </summary>
    public static float CUSTOM_PITCH = 1.0f;
   
    public static bool isMousePositionOnGameScreen()
    {
        return IsOnGameScreen(GameplayInput.MainInputPointer.currentPosition);
    }

    /// <summary>
    /// Bounds are inclusive, so a point exactly at Screen.width or Screen.height still counts as on
    /// screen.
    /// </summary>
    public static bool IsOnGameScreen(Vector2 position)
    {
        return position.x >= 0 && position.y >= 0 && position.x <= Screen.width && position.y <= Screen.height;
    }

    /// <summary>
    /// Returns the Chebyshev distance, the larger axis offset, between pPos x and z and the x and z
    /// of the first tile in the player's cached taken area. Example: (2,5) against (7,3) gives
    /// offsets 5 and 2, so the result is 5.
    /// </summary>
    public static int DistanceToPlayer(Int3 pPos)
    {
        GameObject cPlayer = Main.GetPlayer();

        List<Int3> cList = cPlayer.GetComponent<MBInteractiveObject>().interactiveObject.getCachedTakenArea();

        // With no cached tiles, a fallback entry built from the player's rounded world x and z is
        // appended so that cList[0] exists.
        if (cList.Count < 1)
        {
            cList.Add(new Int3(Mathf.RoundToInt(cPlayer.transform.position.x), Mathf.RoundToInt(cPlayer.transform.position.z), 0));
        }

        Int3 cPlayerIntPos = cList[0];

        Int2 cPosA = new Int2(pPos.x, pPos.z);
        Int2 cPosB = new Int2(cPlayerIntPos.x, cPlayerIntPos.z);

        int cOffX = (cPosB.x > cPosA.x) ? cPosB.x - cPosA.x : cPosA.x - cPosB.x;
        int cOffY = (cPosB.y > cPosA.y) ? cPosB.y - cPosA.y : cPosA.y - cPosB.y;

        return (cOffY > cOffX) ? cOffY : cOffX;
    }

    /// <summary>
    /// Scans the full (2*pRange+1) square, pPos included, and stops at the first tile whose
    /// interactive object is a T; an empty tile yields null, which never matches is T.
    /// </summary>
    public static bool isInteractiveAround<T>(int pRange, GroundLevel pGroundLevel, Int2 pPos) where T : IInteractiveObject
    {
    
        for (int x = -pRange; x <= pRange; x++)
        {
            for (int y = -pRange; y <= pRange; y++)
            {
                if (pGroundLevel.getInteractiveObject(pPos.x + x, pPos.y + y) is T)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Looks for a free tile on the three-tile line pRange steps away: direction 0 tests row
    /// y+pRange, 1 column x+pRange, 2 row y-pRange, anything else column x-pRange, each from the
    /// lower to the higher cross coordinate. A tile is free when it has no interactive object and
    /// an empty ghost list; returns the first free tile or null.
    /// </summary>
    public static int[] findEmptyTileInDirection(int pDir90x, int x, int y, int pYlevel, int pRange = 1)
    {
        // A negative pDir90x stays negative after %, for example -1 % 4 = -1, so it falls to the
        // final branch.
        pDir90x = pDir90x % 4;
        GroundLevel pGroundLevel = LevelGridControl.getInstance().getGroundLevel(pYlevel);
        // One buffer is reused for every candidate, and any tile returned is this same array.
        int[] cFilled2DArr = new int[2];

        for ( int i = 1; i <= pRange; i++)
        {

            if (pDir90x == 0)
            {
                // fill2DArr runs inside the left operand first, so the ghost lookup reads the
                // coordinates just written; && skips the ghost lookup when an interactive object
                // is present.
                if (pGroundLevel.getInteractiveObject(fill2DArr(x - 1, y + pRange, ref cFilled2DArr)) == null && pGroundLevel.getInteractiveGhostObjects(cFilled2DArr[0], cFilled2DArr[1]).Count==0)
                {
                    return cFilled2DArr;
                }
                else if (pGroundLevel.getInteractiveObject(fill2DArr(x, y + pRange, ref cFilled2DArr)) == null && pGroundLevel.getInteractiveGhostObjects(cFilled2DArr[0], cFilled2DArr[1]).Count == 0)
                {
                    return cFilled2DArr;
                }
                else if (pGroundLevel.getInteractiveObject(fill2DArr(x + 1, y + pRange, ref cFilled2DArr)) == null && pGroundLevel.getInteractiveGhostObjects(cFilled2DArr[0], cFilled2DArr[1]).Count == 0)
                {
                    return cFilled2DArr;
                }
            }
            else if (pDir90x == 1)
            {
                if (pGroundLevel.getInteractiveObject(fill2DArr(x + pRange, y - 1, ref cFilled2DArr)) == null && pGroundLevel.getInteractiveGhostObjects(cFilled2DArr[0], cFilled2DArr[1]).Count == 0)
                    {
                        return cFilled2DArr;
                    }
                    else if (pGroundLevel.getInteractiveObject(fill2DArr(x + pRange, y, ref cFilled2DArr)) == null && pGroundLevel.getInteractiveGhostObjects(cFilled2DArr[0], cFilled2DArr[1]).Count == 0)
                    {
                        return cFilled2DArr;
                    }
                    else if (pGroundLevel.getInteractiveObject(fill2DArr(x + pRange, y + 1, ref cFilled2DArr)) == null && pGroundLevel.getInteractiveGhostObjects(cFilled2DArr[0], cFilled2DArr[1]).Count == 0)
                    {
                        return cFilled2DArr;
                    }
            }
            else if (pDir90x == 2)
            {
                if (pGroundLevel.getInteractiveObject(fill2DArr(x - 1, y - pRange, ref cFilled2DArr)) == null && pGroundLevel.getInteractiveGhostObjects(cFilled2DArr[0], cFilled2DArr[1]).Count == 0)
                    {
                        return cFilled2DArr;
                    }
                    else if (pGroundLevel.getInteractiveObject(fill2DArr(x, y - pRange, ref cFilled2DArr)) == null && pGroundLevel.getInteractiveGhostObjects(cFilled2DArr[0], cFilled2DArr[1]).Count == 0)
                    {
                        return cFilled2DArr;
                    }
                    else if (pGroundLevel.getInteractiveObject(fill2DArr(x + 1, y - pRange, ref cFilled2DArr)) == null && pGroundLevel.getInteractiveGhostObjects(cFilled2DArr[0], cFilled2DArr[1]).Count == 0)
                    {
                        return cFilled2DArr;
                    }
            }
            else
            {
                if (pGroundLevel.getInteractiveObject(fill2DArr(x - pRange, y - 1, ref cFilled2DArr)) == null && pGroundLevel.getInteractiveGhostObjects(cFilled2DArr[0], cFilled2DArr[1]).Count == 0)
                    {
                        return cFilled2DArr;
                    }
                    else if (pGroundLevel.getInteractiveObject(fill2DArr(x - pRange, y, ref cFilled2DArr)) == null && pGroundLevel.getInteractiveGhostObjects(cFilled2DArr[0], cFilled2DArr[1]).Count == 0)
                    {
                        return cFilled2DArr;
                    }
                    else if (pGroundLevel.getInteractiveObject(fill2DArr(x - pRange, y + 1, ref cFilled2DArr)) == null && pGroundLevel.getInteractiveGhostObjects(cFilled2DArr[0], cFilled2DArr[1]).Count == 0)
                    {
                        return cFilled2DArr;
                    }
            }
        }

        return null;
    }

    /// <summary>
    /// Writes both coordinates into the caller's array and returns it, so a candidate can be stored
    /// and passed in one expression.
    /// </summary>
    static int[] fill2DArr(int p1, int p2, ref int[] p2DArr)
    {
        p2DArr[0] = p1;
        p2DArr[1] = p2;
        return p2DArr;
    }

    /// <summary>
    /// True only when both axis offsets are strictly below pRange. Example with pRange 2: offsets
    /// (1,1) pass and (2,0) fail; a pRange of 0 or less always fails.
    /// </summary>
    public static bool DistanceBetweenTilesIsInRange(Int2 pA, Int2 pB, int pRange)  //distance between 2 tiles
    { 
        Int2 cPosA = pA;
        Int2 cPosB = pB;

        int cOffX = (cPosB.x > cPosA.x) ? cPosB.x - cPosA.x : cPosA.x - cPosB.x;
        int cOffY = (cPosB.y > cPosA.y) ? cPosB.y - cPosA.y : cPosA.y - cPosB.y;

        return (cOffX < pRange && cOffY < pRange);
    }

    public static bool DistanceBetweenTilesIsInRange(Vector3 pA, Vector3 pB, int pRange)  //distance between 2 tiles
    {
        Int3 cPosA = new Int3(pA);
        Int3 cPosB = new Int3(pB);

        int cOffX = (cPosB.x > cPosA.x) ? cPosB.x - cPosA.x : cPosA.x - cPosB.x;
        // Compares world x and z of the converted Int3.
        int cOffY = (cPosB.z > cPosA.z) ? cPosB.z - cPosA.z : cPosA.z - cPosB.z;

        return (cOffX < pRange && cOffY < pRange);
    }

    /// <summary>
    /// Checks the (2*edgeRadius+1)^2 - 1 neighbours of (x, y), centre excluded, that the
    /// reservation manager lets this object fill and that do not already hold its game object, and
    /// returns the one nearest the object's horizontal position. Strict &lt; keeps the first found
    /// among equal distances; {-1,-1} is returned when none qualifies.
    /// </summary>
    public static int[] findClossestEmptyTileAroundThisTile(int x, int y, int pYLevel, int objectsID, GameObject objectsGameObject, int edgeRadius = 1)
    {
        int[] returnTileValue = new int[] { -1, -1 };

        // Start value above any expected neighbour distance, so the first qualifying tile always
        // replaces it.
        float cOldDistance = 777;
       
        GroundLevel pGroundLevel = LevelGridControl.getInstance().getGroundLevel(pYLevel);

        for (int i = -edgeRadius; i <= edgeRadius; i++)
        {
            for (int j = -edgeRadius; j <= edgeRadius; j++)
            {
                if (i != 0 || j != 0)
                {


                    if (GridReservationManager.getInstance().cheackIfIMayFillTileWithMe(objectsID, x + i, y + j, pYLevel, objectsGameObject) && objectsGameObject != pGroundLevel.getGameObject(x + i, y + j))
                    {
                        // Measures from the object's transform x and z to tile x and y.
                        float cNewDistance = Vector3.Distance(new Vector3(objectsGameObject.transform.position.x, 0, objectsGameObject.transform.position.z), new Vector3(x+i, 0, y+j));


                        if (cNewDistance < cOldDistance)
                        {
                            cOldDistance = cNewDistance;
                            returnTileValue = new int[] { x + i, y + j };
                        }
                    }
                }
            }
        }

        return returnTileValue;
    }

    /// <summary>
    /// Collects distinct interactive objects on the square around pPos on level pPos.z, centre
    /// included; Contains keeps an object once even when several tiles return it.
    /// </summary>
    public static List<IInteractiveObject> findIInteractiveObjectsAround(Int3 pPos, int pRange)
    {
        GroundLevel pGroundLevel = LevelGridControl.getInstance().getGroundLevel(pPos.z);
        IInteractiveObject cIIntObj = null;
        List<IInteractiveObject> retList = new List<IInteractiveObject>();
        for (int x = -pRange; x <= pRange; x++)
        {
            for (int y = -pRange; y <= pRange; y++)
            {
                cIIntObj = pGroundLevel.getInteractiveObject(x + pPos.x, y + pPos.y);
                if (cIIntObj != null)
                {
                    if (!retList.Contains(cIIntObj))
                        retList.Add(cIIntObj);
                }
            }
        }
        return retList;
    }
    
    /// <summary>
    /// Gathers distinct interactive objects whose colliders overlap the sphere; colliders without
    /// MBInteractiveObject, or whose interactiveObject is null, are skipped, and an object reached
    /// through several colliders is added once.
    /// </summary>
    public static List<IInteractiveObject> findIInteractiveObjectsAroundPhysics(Vector3 pPos, float pRange)
    {
        List<IInteractiveObject> retList = new List<IInteractiveObject>();

        Collider[] cAllObjectsAround = Physics.OverlapSphere(pPos, pRange);

        MBInteractiveObject cMBInteractiveObject;

        for (int i = 0; i < cAllObjectsAround.Length; i++)
        {
            cMBInteractiveObject = cAllObjectsAround[i].GetComponent<MBInteractiveObject>();
            if (cMBInteractiveObject == null)
                continue;
            if (cMBInteractiveObject.interactiveObject == null)
                continue;
            if (retList.Contains(cMBInteractiveObject.interactiveObject))
                continue;
            retList.Add(cMBInteractiveObject.interactiveObject);
        }

        return retList;
    }


    /// <summary>
    /// Like the square scan above, but clipped to 0..size-1 on both axes and keeping only objects
    /// whose transform lies within pPivotNotFurtherThan of pExactPivot, measured horizontally.
    /// </summary>
    public static List<IInteractiveObject> findIInteractiveObjectsAround(Int3 pPos, int pRange, float pPivotNotFurtherThan, Vector3 pExactPivot)
    {
        GroundLevel pGroundLevel = LevelGridControl.getInstance().getGroundLevel(pPos.z);
        IInteractiveObject cIIntObj = null;
        List<IInteractiveObject> retList = new List<IInteractiveObject>();

        Vector3 cCheckPivot = pExactPivot;
        Transform cIIntObjTransform = null;

        Int2 cGroundLevelSize = pGroundLevel.getSize();

        for (int x = -pRange; x <= pRange; x++)
        {
            for (int y = -pRange; y <= pRange; y++)
            {
                if (x + pPos.x < 0 || y + pPos.y < 0)
                {
                    continue;
                }

                if (x + pPos.x >= cGroundLevelSize.x || y + pPos.y >= cGroundLevelSize.y)
                {
                    continue;
                }


                cIIntObj = pGroundLevel.getInteractiveObject(x + pPos.x, y + pPos.y);

                if (cIIntObj != null)
                {

                    if (retList.Contains(cIIntObj))
                        continue;


                    cIIntObjTransform = cIIntObj.getGameObject().transform;
                    // Copying the object's y onto the pivot removes height from the distance.
                    // Example: pivot (0,5,0) and object at (3,1,4) give pivot (0,1,0) and distance
                    // 5, kept only if the limit is at least 5.
                    cCheckPivot.y = cIIntObjTransform.position.y;

                    if (Vector3.Distance(cIIntObjTransform.position, cCheckPivot) > pPivotNotFurtherThan)
                    {
                        continue;
                    }

                    retList.Add(cIIntObj);
                }
            }
        }
        return retList;
    }

    /// <summary>
    /// Collects distinct ghost objects from every in-bounds tile of the square, centre included; a
    /// tile may hold several, and a null list is skipped.
    /// </summary>
    public static List<IInteractiveObject> findIInteractiveGhostObjectsAround(Int3 pPos, int pRange)
    {
        GroundLevel pGroundLevel = LevelGridControl.getInstance().getGroundLevel(pPos.z);
        List<IInteractiveObject> cIIntObjAt = null;
        IInteractiveObject cIIntObj = null;
        List<IInteractiveObject> retList = new List<IInteractiveObject>();

        Int2 cGroundLevelSize = pGroundLevel.getSize();

        for (int x = -pRange; x <= pRange; x++)
        {
            for (int y = -pRange; y <= pRange; y++)
            {

                if (x + pPos.x < 0 || y + pPos.y < 0)
                {
                    continue;
                }

                if (x + pPos.x >= cGroundLevelSize.x || y + pPos.y >= cGroundLevelSize.y)
                {
                    continue;
                }

                cIIntObjAt = pGroundLevel.getInteractiveGhostObjects(x + pPos.x, y + pPos.y);

                if (cIIntObjAt == null)
                {
                    continue;
                }


                for (int i = 0; i < cIIntObjAt.Count; i++)
                {
                    cIIntObj = cIIntObjAt[i];
                    if (retList.Contains(cIIntObj))
                    {
                        continue;
                    }
                    retList.Add(cIIntObj);
                }
            }
        }
        return retList;
    }

    //find any tile of gameObject
    public static int[] findGameObjectTileAroundThisTile(int x, int y, int pYLevel, GameObject objectsGameObject, int edgeRadius = 1)
    {

        // Stays {-1,-1} when no neighbouring tile, centre excluded, stores objectsGameObject in
        // the grid.
        int[] returnTileValue = new int[] { -1, -1 };

        GroundLevel pGroundLevel = LevelGridControl.getInstance().getGroundLevel(pYLevel);

        for (int i = -edgeRadius; i <= edgeRadius; i++)
        {
            for (int j = -edgeRadius; j <= edgeRadius; j++)
            {
                if (i != 0 || j != 0)
                {

                    if (objectsGameObject == pGroundLevel.getGameObject(x + i, y + j))
                    {
                        returnTileValue = new int[] { x + i, y + j };
                        break;
                    }
                }
            }
        }

        return returnTileValue;
    }

    /// <summary>
    /// Returns the in-level neighbour, centre excluded, whose grid value equals any of
    /// lookingForIDs and which does not hold objectsGameObject, picking the one nearest the
    /// object's horizontal position with the same strict &lt; rule as
    /// findClossestEmptyTileAroundThisTile; {-1,-1} when none matches.
    /// </summary>
    public static int[] findClossestAnyTileAroundThisTile(int x, int y, int pYLevel, int[] lookingForIDs, GameObject objectsGameObject, int edgeRadius = 1)
    {
        GroundLevel pGroundLevel = LevelGridControl.getInstance().getGroundLevel(pYLevel);

        int[] returnTileValue = new int[] { -1, -1 };

        float cOldDistance = 777;

        for (int i = -edgeRadius; i <= edgeRadius; i++)
        {
            for (int j = -edgeRadius; j <= edgeRadius; j++)
            {
                if (i != 0 || j != 0)
                {

                    if (LevelGridControl.getInstance().isTileInsideLevel(x + i, y + j) && objectsGameObject != pGroundLevel.getGameObject(x + i, y + j))
                    {

                        for (int k = 0; k < lookingForIDs.Length; k++)
                        {

                            if (pGroundLevel.getLevelGridValueAtPosition(x + i, y + j) == lookingForIDs[k])
                            {
                                float cNewDistance = Vector3.Distance(new Vector3(objectsGameObject.transform.position.x, 0, objectsGameObject.transform.position.z), new Vector3(x + i, 0, y + j));
                                if (cNewDistance < cOldDistance)
                                {
                                    cOldDistance = cNewDistance;
                                    returnTileValue = new int[] { x + i, y + j };
                                }

                                // A tile has one grid value, so once one ID matches, the remaining
                                // IDs cannot change the outcome.
                                break;
                            }
                        }
                    }
                }
            }
        }

        return returnTileValue;
    }

    /// <summary>
    /// Lists in-level neighbours whose grid value is in lookingForIDs, or every in-level neighbour
    /// when its first entry is OMMIT_IDS; lookingForIDs needs at least one element because index 0
    /// is read. Example with edgeRadius 1 and OMMIT_IDS on an interior tile: 8 tiles, or 9 with
    /// pIncludeItself.
    /// </summary>
    public static int[][] findAllTilesAroundThisTile(int x, int y, int pYLevel, int[] lookingForIDs, int edgeRadius = 1, bool pIncludeItself = false)
    {
        GroundLevel pGroundLevel = LevelGridControl.getInstance().getGroundLevel(pYLevel);

        bool cOmmitIDs = false;

        if (lookingForIDs[0] == OMMIT_IDS)
        {
            cOmmitIDs = true;
        }

        List<int[]> cRetList = new List<int[]>();

        if (pIncludeItself)
        {
            // The centre goes first and skips the level-bounds and ID checks that neighbours get.
            cRetList.Add(new int[] { x, y });
        }

        for (int i = -edgeRadius; i <= edgeRadius; i++)
        {
            for (int j = -edgeRadius; j <= edgeRadius; j++)
            {
                if (i != 0 || j != 0)
                {

                    if (LevelGridControl.getInstance().isTileInsideLevel(x + i, y + j))
                    {
                        if (!cOmmitIDs)
                        {

                            for (int k = 0; k < lookingForIDs.Length; k++)
                            {

                                if (pGroundLevel.getLevelGridValueAtPosition(x + i, y + j) == lookingForIDs[k])
                                {

                                    cRetList.Add(new int[] { x + i, y + j });
                                    // Stops after the first matching ID so a tile is added once
                                    // even if lookingForIDs repeats a value.
                                    break;
                                }
                            }
                        }
                        else
                        {
                            cRetList.Add(new int[] { x + i, y + j });
                        }
                    }
                }
            }
        }

        return cRetList.ToArray();
    }

    /// <summary>
    /// Null is ignored. Pitch changes only when CUSTOM_PITCH differs from 1.0, so a pitch set
    /// elsewhere survives the default; playOnAwake off and linear rolloff are applied to every
    /// non-null source.
    /// </summary>
    public static void prepareAudioSource(AudioSource audioSourceValue)
    {
        if (audioSourceValue == null)
        {
            return;
        }

        if (CUSTOM_PITCH != 1.0f)
        {
            audioSourceValue.pitch = CUSTOM_PITCH;
        }

        audioSourceValue.playOnAwake = false;
        audioSourceValue.rolloffMode = AudioRolloffMode.Linear;
    }

    /// <summary>
    /// Compares only the first two elements, so both arrays need at least two.
    /// </summary>
    public static bool compareTiles(int[] pTileA, int[] pTileB)
    {
        return (pTileA[0] == pTileB[0] && pTileA[1] == pTileB[1]);
    }

    /// <summary>
    /// Copies the first two coordinates of each tile into fresh arrays up to the first null entry;
    /// that slot and all later ones stay null, and the result keeps the input's length.
    /// </summary>
    public static int[][] cloneTiles(int[][] pTiles)
    {
        int[][] cRetArr = new int[pTiles.Length][];

        for (int i = 0; i < pTiles.Length; i++)
        {
            if (pTiles[i] != null)
            {
                cRetArr[i] = new int[2];
                cRetArr[i][0] = pTiles[i][0];
                cRetArr[i][1] = pTiles[i][1];
            }
            else
            {
                break;
            }
        }

        return cRetArr;
    }

    /// <summary>
    /// Enforces minimum sizes on the root collider: a capsule or sphere radius of at least 0.65,
    /// and a box footprint of at least one world unit in x and z. It can also stretch a capsule's
    /// height, then disables every collider whose object is named solidMesh.
    /// </summary>
    public static void ResizeColliderOfGameObject(GameObject pGameObject, float pStretchHeightFactor = 1.0f, float pSaveYPosFactor = 1.0f)
    {
        Vector3 cOldSale = pGameObject.transform.localScale;

        if (pGameObject.collider is CapsuleCollider)
        {
            CapsuleCollider cCapsuleCollider = (pGameObject.collider as CapsuleCollider);

            if (cCapsuleCollider.radius < 0.65f)
            {
                cCapsuleCollider.radius = 0.65f;
            }

            // Example: height 2 and factor 1.5 give height 3 and cDif 1; with pSaveYPosFactor 2
            // the centre drops by 0.5*2 = 1. With the default pSaveYPosFactor of 1 the centre is
            // not moved.
            if (pStretchHeightFactor != 1.0f)
            {
                float cOldHeight = cCapsuleCollider.height;
                float cNewHeigh = pStretchHeightFactor * cOldHeight;
                float cDif = cNewHeigh - cOldHeight;

                cCapsuleCollider.height = cNewHeigh;

                if (pSaveYPosFactor != 1.0f)
                {
                    cCapsuleCollider.center = new Vector3(cCapsuleCollider.center.x, cCapsuleCollider.center.y - ((cDif / 2) * pSaveYPosFactor), cCapsuleCollider.center.z);
                }
            }
        }
        else if (pGameObject.collider is BoxCollider)
        {
            BoxCollider cBoxCollider = pGameObject.GetComponent<BoxCollider>();
            // Size is in local units, so 1/scale is one world unit; with scale x 0.5, size x
            // becomes 2. If either axis is short, both x and z are reset, which can shrink the
            // other.
            if (cBoxCollider.size.x < (1 / cOldSale.x) || cBoxCollider.size.z < (1 / cOldSale.z))
            {
                cBoxCollider.size = new Vector3(1.0f / cOldSale.x, cBoxCollider.size.y, 1.0f / cOldSale.z);
            }
        }
        else if (pGameObject.collider is SphereCollider)
        {
            SphereCollider cSphereCollider = (pGameObject.collider as SphereCollider);
            if (cSphereCollider.radius < 0.65f)
            {
                cSphereCollider.radius = 0.65f;
            }
        }

        // GetComponentsInChildren also returns the object's own colliders, so the root is disabled
        // too if it is named solidMesh.
        Collider[] cColliders = pGameObject.GetComponentsInChildren<Collider>();
        foreach (Collider cCol in cColliders)
        {
            if (cCol.gameObject.name.Equals("solidMesh"))
            {
                cCol.enabled = false;
            }
        }
    }


    public static void ClearLog()
    {
    }

    public static void FDebugLog(string pFDebugText)
    {
    }

    public static void Assert(bool pCondition)
    {
    }
}
