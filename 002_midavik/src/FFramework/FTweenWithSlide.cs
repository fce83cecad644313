/*
 * Moves an object across a grid of one-unit tiles at a constant speed toward a destination. When
 * the tiles ahead include an unwalkable one, it slides along the blocking tile edge instead of
 * stopping. Each frame onUpdate raytraces the step through handleSliding, first up to the next
 * position, then half a unit further ahead. On a blocked tile, findSetOfVectorsForGivenAngle and
 * findExactIntersectedTileSide locate the crossed edge. getSlideDirection turns that edge into a
 * direction and speed, and getSlidePositionIncludingBreak places the object. Every position change
 * is first reported through _onRegisterTile. The tween ends when its time runs out or when no
 * usable slide exists.
 */
using System;
using UnityEngine;

namespace FFramework
{
    public class FTweenWithSlide : AFTween
    {
        // HARDCODED Tile size

        private const float _MAX_DIST_TO_INTERSECTION = 0.5f; /* WARNING No idea 
                                        * if this const is correct, but it seemed correct when starting work on this class*/

        private float _speed;
        /// <summary>
        /// A unit vector fixed at play. Each frame steps along it even after a slide, so a slide
        /// shifts the path sideways rather than re-aiming at the destination.
        /// </summary>
        private Vector3 _direction;

        /// <summary>
        /// Tells whether the tile at a world position can be entered; it is called with the moving
        /// object's y as height.
        /// </summary>
        protected System.Func<Vector3, bool> _isTileWalkableFunc;
        /// <summary>
        /// Called with the old and new position before every transform change here; its bool result
        /// is not read.
        /// </summary>
        protected System.Func<Vector3, Vector3, bool> _onRegisterTile;

        private float _distance;

        private FTweenWithSlide() 
        {
           _config = null;
        }

        public FTweenWithSlide(Func<Vector3, Vector3, bool> pOnRegisterTile, Func<Vector3, bool> pIsTileWalkable)
        {
            _onCheckIfMoveCanBePerformed = null;
            _onRegisterTile = pOnRegisterTile;
            _isTileWalkableFunc = pIsTileWalkable;
        }

        /// <summary>
        /// Speed is total distance over time; e.g. 3 units in 1.5 s gives 2 units/s. The tween ends
        /// when the time runs out, wherever slides have taken the object.
        /// </summary>
        public override void play(FTweenConfig pConfig)
        {
            base.play(pConfig);
            _distance = Vector3.Distance(_initPos, _config.Value.destination);
            _speed = _distance / _config.Value.time;
            _direction = (_config.Value.destination - _initPos).normalized;
        }
        /// <summary>
        /// Method is called in each frame while Tween is working.
        /// </summary>
        protected override void onUpdate()
        {
            Transform lControlledTransform = _config.Value.gameObject == null ? null : _config.Value.gameObject.transform;
            #region checkIfMainObjectIsNull
            if (lControlledTransform == null)
            {
                interrupt();
                return;
            }
            #endregion
            
            float lProperDeltaTime = Time.deltaTime;
            _remainingTime += lProperDeltaTime;

            bool lDestinationWasChanged = false;
            // On the last frame the overshoot is cut from this frame's delta. E.g. time 1, a 0.05
            // s frame and elapsed 1.03 leave a 0.02 s step, so straight travel totals speed times
            // time.
            if (_remainingTime >= _config.Value.time)
            {
                // Marks this as the final frame; completion waits until after this frame's move.
                lDestinationWasChanged = true;
                lProperDeltaTime -= _remainingTime - _config.Value.time;
            }

            bool lHorizontalSlideWasMade;
            Vector3 lNextPos = lControlledTransform.position + lProperDeltaTime * _direction * _speed;


            Float2[] intersectedArr;

            // Start index 0 tests every tile between the current and the next position.
            lHorizontalSlideWasMade = handleSliding(lNextPos, lNextPos, lControlledTransform, lProperDeltaTime, 0, out intersectedArr);
            if (!lHorizontalSlideWasMade)
            {
                // The second ray reaches half a unit past the next position, so a wall that close
                // triggers a slide early. It starts at the first ray's last index, so lower
                // indices are skipped.
                lHorizontalSlideWasMade = handleSliding(lNextPos, lNextPos + _direction * _MAX_DIST_TO_INTERSECTION, lControlledTransform, lProperDeltaTime, intersectedArr.Length - 1, out intersectedArr);
            }

            // Neither ray met a blocking tile, so the object makes a plain straight step.
            if (!lHorizontalSlideWasMade)
            {
                _onRegisterTile(lControlledTransform.position, lNextPos);
                lControlledTransform.position = lNextPos;
            }

            // handleSliding may already have called onComplete this frame; checking _isInProgress
            // keeps ON_COMPLETE from being dispatched a second time.
            if (lDestinationWasChanged && _isInProgress)
                onComplete();
        }

        /// <summary>
        /// Raytraces tiles in the x/z plane from the current position to pPosToCheckIntersect and
        /// tests them from pStartIndex on. At the first unwalkable tile it either moves the object
        /// by a slide or ends the tween, and returns true in both cases. It returns false only when
        /// every tested tile is walkable. outTilesOnWay always gets the full raytrace, so the
        /// caller can chain a second ray.
        /// </summary>
        private bool handleSliding(Vector3 lNextPos, Vector3 pPosToCheckIntersect/* NOTE Used to find intersection points between existing line segments and the != segment connecting the two points */
            , Transform lControlledTransform, float lProperDeltaTime, int pStartIndex, out Float2[] outTilesOnWay)
        {
            /* NOTE Find if there is a possibility for unit to collide with impassable area */

            Float2[] lTilesOnWay = PathFinderMath.RaytraceAlt(lControlledTransform.position.x, lControlledTransform.position.z, 
                                                                pPosToCheckIntersect.x, pPosToCheckIntersect.z);
            outTilesOnWay = lTilesOnWay;
            bool[] lLogicalArrWalkabilityOnTiles = new bool[lTilesOnWay.Length];
            for(int i = pStartIndex; i < lLogicalArrWalkabilityOnTiles.Length; i++)
            {
                lLogicalArrWalkabilityOnTiles[i] = true;
            }
            bool lHorizontalSlideWasMade = false;
            for (int i = pStartIndex; i < lTilesOnWay.Length; i++)
            {
                // The raytrace gives tile x and z in the Float2's x and y fields.
                lLogicalArrWalkabilityOnTiles[i] = _isTileWalkableFunc(new Vector3(lTilesOnWay[i].x, lNextPos.y, lTilesOnWay[i].y));
                if (!lLogicalArrWalkabilityOnTiles[i])
                {
                    float lSlideSpeed;
                    // This angle decides which corner of the blocking tile, and which two edges,
                    // are tested for the crossing.
                    float lLookAtAngle = lControlledTransform.position.determineLookAtAngleTo360AccordingToXWorldAxis(pPosToCheckIntersect, true);
                    Vector2 lInterPoint = new Vector2();
                    Vector3 lSlideDirection = getSlideDirection(lControlledTransform.position, _direction, out lSlideSpeed, lLookAtAngle, lTilesOnWay[i], ref lInterPoint);

                    // A zero vector means no quadrant matched the angle or no crossed edge was
                    // found; the tween finishes instead of sliding.
                    if (lSlideDirection == default(Vector3))
                    {
                        onComplete();
                        return true;
                    }

                    Vector3 lSlidePos = getSlidePositionIncludingBreak(lControlledTransform, lNextPos, lProperDeltaTime, lInterPoint, lSlideSpeed, lSlideDirection, _direction);
                    // The tween ends where it is if the hit point is zero or the slide position is
                    // zero. That position is zero when the space half a unit further along the
                    // slide is blocked. An unwalkable landing spot ends it too.
                    if (lInterPoint == default(Vector2) || lSlidePos == default(Vector3) || !_isTileWalkableFunc(lSlidePos))
                    {
                        onComplete();
                        return true;
                    }

                    _onRegisterTile(lControlledTransform.position, lSlidePos);
                    lControlledTransform.position = lSlidePos;
                    lHorizontalSlideWasMade = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Places the object for a sliding frame. Within half a unit of the hit point, the whole
        /// delta is spent sliding from the current position. Otherwise it moves forward to half a
        /// unit short of the hit point, then slides for the rest of the frame. E.g. a step of 1
        /// with the hit point 1.2 away gives 0.7 forward and a slide of 0.3·delta. It returns the
        /// zero vector when the point half a unit further along the slide is unwalkable.
        /// </summary>
        private Vector3 getSlidePositionIncludingBreak(Transform lObjTransform, Vector3 pNextPos, float pDeltaTime, Vector2 pInterPoint, float pSlideSpeed, Vector3 pSlideDir, Vector3 pMoveDir)
        {
            Vector3 lCurrPos = lObjTransform.position;
            // This frame's straight step length, used to split the frame between moving forward
            // and sliding.
            float lTotalDist = Vector3.Distance(pNextPos, lCurrPos);
            Vector3 lInterVector = new Vector3(pInterPoint.x, lCurrPos.y, pInterPoint.y);
            float lDistanceToInterPoint = Vector3.Distance(lInterVector, lCurrPos);
            Vector3 lSlidePos1, lSlidePos2;
            Vector3 lSlidePos;
            if (lDistanceToInterPoint <= _MAX_DIST_TO_INTERSECTION)
            {
                lSlidePos = lCurrPos + pSlideDir * pSlideSpeed * pDeltaTime;
                if (!_isTileWalkableFunc(lSlidePos + pSlideDir * _MAX_DIST_TO_INTERSECTION))
                {
                    return default(Vector3);
                }
                return lSlidePos;
            }

            float lShorterDist = lDistanceToInterPoint - _MAX_DIST_TO_INTERSECTION;
            lSlidePos1 = lCurrPos + lShorterDist * pMoveDir;

            float lTimeOfMotionForwardTiles = 1 - lShorterDist / lTotalDist;
            float lSlideTime = lTimeOfMotionForwardTiles * pDeltaTime;
            lSlidePos2 = lSlidePos1 + pSlideDir * pSlideSpeed * lSlideTime;
            lSlidePos = lSlidePos2;

            if (!_isTileWalkableFunc(lSlidePos + pSlideDir * _MAX_DIST_TO_INTERSECTION))
            {
                return default(Vector3);
            }

            return lSlidePos;
        }

        /// <summary>
        /// Returns the unit direction along the crossed tile edge that keeps the object moving the
        /// way it was going, and sets outSlideSpeed from the hit angle. The angle is measured
        /// between the reversed move direction and the edge. Above 90° the edge already points
        /// forward; otherwise the edge is flipped and the angle mirrored. Speed is (angle - 90)/90
        /// of the tween speed: a head-on hit at 90° gives 0, a graze at 180° full speed, 135° half.
        /// </summary>
        private Vector3 getSlideDirection(Vector3 pCurrPos, Vector3 pDir, out float outSlideSpeed, float pLookAtAngle, Float2 pNextPossibleTile, ref Vector2 refInterPoint)
        {
            // Calculating different possibilities of vector where unit could unit could collide.
            Float2 lcheckedPoint, lNeighbour1, lNeighbour2;
            if (!findSetOfVectorsForGivenAngle(pLookAtAngle, pNextPossibleTile, out lcheckedPoint, out lNeighbour1, out lNeighbour2))
            {
                outSlideSpeed = 0;
                return default(Vector3);
            }
            
            // Also writes the point where the movement meets that edge into refInterPoint.
            Float2[] lNeighboursOfIntersectedTile = findExactIntersectedTileSide(pCurrPos, pDir, lcheckedPoint, lNeighbour1, lNeighbour2, ref refInterPoint);
            Float2 lFirst = lNeighboursOfIntersectedTile[0];
            Float2 lSecond = lNeighboursOfIntersectedTile[1];

            /* NOTE Intersected Vector will determine direction to the side unit will slide */
            Vector2 lIntersectedVector = new Vector2(lSecond.x - lFirst.x, lSecond.y - lFirst.y);
            /* NOTE Here we calculate second angle which vector will be pointing after unit has collided*/
            Vector2 lToCollideVector = new Vector2(-_direction.x, -_direction.z);
            float lAngleToCollide = Vector2.Angle(lToCollideVector, lIntersectedVector);

            if (lAngleToCollide > 90)
            {
                outSlideSpeed = (lAngleToCollide - 90) / 90 * _speed; /* NOTE Basing single-isometric angles proportion so unit would */ 
                                                                      /* seem to be genuinely sliding to a specific side */
                return new Vector3(lIntersectedVector.x, 0, lIntersectedVector.y).normalized;
            }

            lAngleToCollide = 180 - lAngleToCollide;
            outSlideSpeed = (lAngleToCollide - 90) / 90 * _speed;
                return new Vector3(-lIntersectedVector.x, 0, -lIntersectedVector.y).normalized;

        }

        /// <summary>
        /// Intersects the movement from the current position along pDir with the edge from
        /// pTileCorner to pNeighbourCorner1, then with the edge to pNeighbourCorner2. It returns
        /// the first pair whose intersection lies within that edge's span, and refInterPoint keeps
        /// the last computed point. If neither matches, it logs an error and returns two identical
        /// float2Nulled corners. Their zero difference makes getSlideDirection return a zero
        /// vector.
        /// </summary>
        private Float2[] findExactIntersectedTileSide(Vector3 pCurrPos, Vector3 pDir, Float2 pTileCorner, Float2 pNeighbourCorner1, Float2 pNeighbourCorner2, ref Vector2 refInterPoint)
        {
            Vector2 lStartPoint = new Vector2(pCurrPos.x, pCurrPos.z);
            Vector2 lEndPoint = new Vector2(pCurrPos.x + pDir.x, pCurrPos.z + pDir.z);

            bool lBegin = PathFinderMath.getIntersectionPoint(lStartPoint, lEndPoint, new Vector2(pTileCorner.x, pTileCorner.y), new Vector2(pNeighbourCorner1.x, pNeighbourCorner1.y), ref refInterPoint);

            if (lBegin)
            {
                if (checkIfIntersectionPointIsBetweenCorners(refInterPoint, pTileCorner, pNeighbourCorner1))
                    return new Float2[2] { pTileCorner, pNeighbourCorner1 };
            }

            lBegin = PathFinderMath.getIntersectionPoint(lStartPoint, lEndPoint, new Vector2(pTileCorner.x, pTileCorner.y), new Vector2(pNeighbourCorner2.x, pNeighbourCorner2.y), ref refInterPoint);
            if (lBegin)
            {
                if (checkIfIntersectionPointIsBetweenCorners(refInterPoint, pTileCorner, pNeighbourCorner2))
                    return new Float2[2] { pTileCorner, pNeighbourCorner2 };
            }

            Debug.LogError("Didn't find exact intersected tile side!" + refInterPoint.ToString("F4") + " tileCorner, x: " + pTileCorner.x + " y: " + pTileCorner.y);
            return new Float2[2] { Float2.float2Nulled, Float2.float2Nulled };
        }

        /// <summary>
        /// Edges are vertical or horizontal, so only the coordinate that varies along the edge is
        /// tested, inclusive at both ends and in either corner order. E.g. corners (2,3) and (2,4)
        /// accept y 3.5. Any other pair returns false.
        /// </summary>
        private bool checkIfIntersectionPointIsBetweenCorners(Vector2 pCrossPoint, Float2 pTileCorner, Float2 pNeightbourCorner)
        {
            if (pTileCorner.x == pNeightbourCorner.x)
            {
                // NOTE 200% that pTileCorner.x == pCrossPoint.x, so no need to check it.
                if (pCrossPoint.y >= pTileCorner.y && pCrossPoint.y <= pNeightbourCorner.y)
                    return true;
                if (pCrossPoint.y >= pNeightbourCorner.y && pCrossPoint.y <= pTileCorner.y)
                    return true;
            }
            if (pTileCorner.y == pNeightbourCorner.y)
            {
                // NOTE 200% that pTileCorner.y == pCrossPoint.y, so no need to check it.
                if (pCrossPoint.x >= pTileCorner.x && pCrossPoint.x <= pNeightbourCorner.x)
                    return true;
                if (pCrossPoint.x >= pNeightbourCorner.x && pCrossPoint.x <= pTileCorner.x)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Treats the Float2 as a tile centre with one-unit sides. From the angle's quadrant it
        /// picks one tile corner and the two corners joined to it by the tile's edges. E.g. tile
        /// (5,5) at angle 45 gives corner (4.5,4.5) with neighbours (4.5,5.5) and (5.5,4.5). Angles
        /// of exactly 0, 90, 180 or 270, or outside 0–360, match no branch; they return false with
        /// float2Nulled outputs.
        /// </summary>
        private bool findSetOfVectorsForGivenAngle(float pAngle, Float2 pNextPossibleTile, out Float2 outPoint, out Float2 outNeighbourCorner1, out Float2 outNeighbourCorner2)
        {
            Float2 lNextTile = pNextPossibleTile;

            if (pAngle > 0 && pAngle < 90)
            {
                outPoint = lNextTile + new Float2(-0.5f, -0.5f);
                outNeighbourCorner1 = outPoint + new Float2(0f, +1f);
                outNeighbourCorner2 = outPoint + new Float2(+1f, 0F);
                return true;
            }
            else if (pAngle > 90 && pAngle < 180)
            {
                outPoint = lNextTile + new Float2(+0.5f, -0.5f);
                outNeighbourCorner1 = outPoint + new Float2(0f, +1f);
                outNeighbourCorner2 = outPoint + new Float2(-1f, 0F);
                return true;
            }
            else if (pAngle > 180 && pAngle < 270)
            {
                outPoint = lNextTile + new Float2(+0.5f, +0.5f);
                outNeighbourCorner1 = outPoint + new Float2(0f, -1f);
                outNeighbourCorner2 = outPoint + new Float2(-1f, 0F);
                return true;
            }
            else if (pAngle > 270 && pAngle < 360)
            {
                outPoint = lNextTile + new Float2(-0.5f, +0.5f);
                outNeighbourCorner1 = outPoint + new Float2(0f, -1f);
                outNeighbourCorner2 = outPoint + new Float2(+1f, 0F);
                return true;
            }
            else
            {
                outPoint = Float2.float2Nulled;
                outNeighbourCorner1 = Float2.float2Nulled;
                outNeighbourCorner2 = Float2.float2Nulled;
                return false;
            }
        }

    }
}
