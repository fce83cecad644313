/*
 * Moves a GameObject in a straight line from its position at play to a destination over a fixed
 * time. FTweenConfig carries the destination, the time and the object. Each frame FTween sets the
 * object at a point between start and destination, by the fraction of time elapsed. An optional
 * callback can refuse that point, which stops the tween. Once elapsed time reaches the configured
 * time, onComplete fires.
 */
using System;
using UnityEngine;

namespace FFramework
{
    public struct FTweenConfig
    {
        public float time;
        public GameObject gameObject;
        public Vector3 destination;

        public FTweenConfig(Vector3 pDestination, float pTime, GameObject pGameObject)
        {
            destination = pDestination;
            time = pTime;
            gameObject = pGameObject;
        }
    }

    public class FTween : AFTween
    {
        public FTween(Func<Vector3, bool> pOnCheckIfMoveCanBePerformed)
        {
            this._onCheckIfMoveCanBePerformed = pOnCheckIfMoveCanBePerformed;
        }

        public FTween()
        {
            _config = null;
        }

        /// <summary>
        /// Method is called in each frame while Tween is working.
        /// </summary>
        protected override void onUpdate()
        {
            #region checkIfMainObjectIsNull
            GameObject lObj = _config.Value.gameObject;
            if (lObj == null)
            {
                interrupt();
                return;
            }
            #endregion

            _remainingTime += Time.deltaTime;
            // With time 2 and 0.5 s elapsed, the factor is 0.25, so the object sits a quarter of
            // the way along. The clamp pins it to the destination on the frame where elapsed time
            // passes the total.
            Vector3 lNextPos = Vector3.Lerp(_initPos, _config.Value.destination, Mathf.Clamp(_remainingTime / _config.Value.time, 0f, 1f));
            if (_onCheckIfMoveCanBePerformed == null)
            {
                lObj.transform.position = lNextPos;
            }
            else
            {
                if (_onCheckIfMoveCanBePerformed.Invoke(lNextPos))
                {
                    lObj.transform.position = lNextPos;
                }
                else 
                {
                    // A refused move stops the timer without dispatching ON_COMPLETE. The object
                    // stays at its last accepted position.
                    interrupt();
                    return;
                }
            }

            if (_remainingTime >= _config.Value.time)
            {
                onComplete();
            }
        }
    }
}
