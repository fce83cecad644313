using UnityEngine;

/// <summary>
/// Lays the particles of its particle system out along a Bezier curve (one beam of the drain
/// effect): after the curve changes, or when updateParticles is set, the particles are spread
/// evenly from its start to its end on the next LateUpdate.
/// </summary>
public class MoveParticlesAccordingToBezierCurve : MonoBehaviour
{
    public bool updateParticles;
    public Color normalColor = Color.white;
    public Color altColor = Color.red;

    private FBezierCurve _curve;
    private ParticleSystem.Particle[] _particles;

    public void updateBezierCurve(Vector3 pStart, Vector3 pControl, Vector3 pEnd)
    {
        _curve = new FBezierCurve(pStart, pControl, pEnd);
        updateParticles = true;
    }

    public void showParticles(bool pShow)
    {
        if (renderer != null)
            renderer.enabled = pShow;
    }

    /// <summary>
    /// Tints the beam with altColor (or back with normalColor); the alpha of the tint stays.
    /// </summary>
    public void setAltColor(bool pUseAltColor)
    {
        Material lMaterial = renderer.material;
        Color lColor = pUseAltColor ? altColor : normalColor;
        lColor.a = lMaterial.GetColor("_TintColor").a;
        lMaterial.SetColor("_TintColor", lColor);
    }

    private void LateUpdate()
    {
        if (!updateParticles || _curve == null || particleSystem == null)
            return;

        updateParticles = false;

        if (_particles == null || _particles.Length < particleSystem.maxParticles)
            _particles = new ParticleSystem.Particle[particleSystem.maxParticles];

        int lCount = particleSystem.GetParticles(_particles);
        for (int i = 0; i < lCount; i++)
            _particles[i].position = _curve.GetPoint(lCount > 1 ? (float)i / (lCount - 1) : 0f);

        particleSystem.SetParticles(_particles, lCount);
    }
}
