using UnityEngine;

/// <summary>
/// Component the facade adds to itself and keeps in Facade.textureManager; it holds no state of
/// its own.
/// </summary>
public class TextureManager : MonoBehaviour
{
}
