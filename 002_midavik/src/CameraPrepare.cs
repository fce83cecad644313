using UnityEngine;

/// <summary>
/// Moves its object (the main camera root) along a path of points in a given time, always looking
/// at a target, then dispatches COMPLETE_EVENT and removes itself.
/// </summary>
public class CameraPrepare : FMonoBehaviour
{
    public const string COMPLETE_EVENT = "complete";

    private Transform _lookAtTarget;
    private Vector3[] _path;
    private float _duration;
    private float _time;
    private bool _isPlaying;

    public void cameraPlay(GameObject pLookAtTarget, Vector3[] pPath, float pDuration)
    {
        _lookAtTarget = pLookAtTarget != null ? pLookAtTarget.transform : null;
        _path = pPath;
        _duration = pDuration;
        _time = 0f;
        _isPlaying = _path != null && _path.Length > 0;

        if (!_isPlaying)
        {
            finish();
            return;
        }

        moveTo(0f);
    }

    private void Update()
    {
        if (!_isPlaying)
            return;

        _time += Time.deltaTime;
        float lProgress = _duration > 0f ? Mathf.Clamp01(_time / _duration) : 1f;
        moveTo(lProgress);

        if (lProgress >= 1f)
            finish();
    }

    /// <summary>
    /// Places the object at pProgress (0..1) of the path, each segment taking the same time.
    /// </summary>
    private void moveTo(float pProgress)
    {
        if (_path.Length == 1)
        {
            transform.position = _path[0];
        }
        else
        {
            float lSegments = (_path.Length - 1) * pProgress;
            int lIndex = Mathf.Min(Mathf.FloorToInt(lSegments), _path.Length - 2);
            transform.position = Vector3.Lerp(_path[lIndex], _path[lIndex + 1], lSegments - lIndex);
        }

        if (_lookAtTarget != null)
            transform.LookAt(_lookAtTarget);
    }

    private void finish()
    {
        _isPlaying = false;
        dispatchEvent(COMPLETE_EVENT);
        Destroy(this);
    }
}
