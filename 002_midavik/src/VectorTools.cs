/*
 * Each method builds a new struct from the input's components plus per-component offsets. Offsets
 * default to zero, so omitting them gives a plain copy.
 */
using UnityEngine;

/// <summary>
/// Copies of vectors, colours and rotations with an offset added to each component.
/// </summary>
public static class VectorTools
{
    public static Vector3 cloneVector3(Vector3 pVector, float pAddX = 0f, float pAddY = 0f, float pAddZ = 0f)
    {
        return new Vector3(pVector.x + pAddX, pVector.y + pAddY, pVector.z + pAddZ);
    }

    /// <summary>
    /// Channels are summed without clamping, so an offset can push a channel outside 0..1.
    /// </summary>
    public static Color cloneColor(Color pColor, float pAddR = 0f, float pAddG = 0f, float pAddB = 0f, float pAddA = 0f)
    {
        return new Color(pColor.r + pAddR, pColor.g + pAddG, pColor.b + pAddB, pColor.a + pAddA);
    }

    /// <summary>
    /// Components are summed as raw numbers, and the result is not normalized.
    /// </summary>
    public static Quaternion cloneQuaternion(Quaternion pQuaternion, float pAddX = 0f, float pAddY = 0f, float pAddZ = 0f, float pAddW = 0f)
    {
        return new Quaternion(pQuaternion.x + pAddX, pQuaternion.y + pAddY, pQuaternion.z + pAddZ, pQuaternion.w + pAddW);
    }
}
