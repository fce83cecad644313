/// <summary>
/// Shakes the gameplay camera (CameraMovement) side to side for a while.
/// </summary>
public class CameraShaking
{
    public const float DEFAULT_SHAKE_TIME = 0.3f;

    private static CameraShaking _meInstance;

    public static CameraShaking getInstance()
    {
        if (_meInstance == null)
            _meInstance = new CameraShaking();

        return _meInstance;
    }

    public void shake(float pSeconds = DEFAULT_SHAKE_TIME)
    {
        CameraMovement lCameraMovement = CameraMovement.getInstance();
        if (lCameraMovement != null)
            lCameraMovement.turnShakeForSeconds(pSeconds);
    }
}
