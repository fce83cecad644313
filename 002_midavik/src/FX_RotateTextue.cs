using UnityEngine;

/// <summary>
/// Scrolls the main texture of its renderer in _rotateDirection at speed (texture widths per
/// second) while enabled.
/// </summary>
public class FX_RotateTextue : MonoBehaviour
{
    public Vector2 _rotateDirection = new Vector2(1f, 0f);
    public float speed = 1f;

    private void Update()
    {
        if (renderer == null)
            return;

        Material lMaterial = renderer.material;
        Vector2 lOffset = lMaterial.mainTextureOffset + _rotateDirection * speed * Time.deltaTime;
        lOffset.x %= 1f;
        lOffset.y %= 1f;
        lMaterial.mainTextureOffset = lOffset;
    }
}
