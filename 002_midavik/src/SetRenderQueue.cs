using UnityEngine;

public class SetRenderQueue : MonoBehaviour {
    public int renderQueue = 3000;

    private Material mMat;

    void Start() {
        // Falls back to the particle system's renderer when the object has no direct renderer.
        var rend = this.renderer;

        if (rend == null) {
            var particles = GetComponent<ParticleSystem>();
            if (particles != null) {
                rend = particles.renderer;
            }
        }

        if (rend != null) {
            // Create a copy of the shared material so that particle systems don't share the same one
            mMat = new Material(rend.sharedMaterial);            
            mMat.renderQueue = renderQueue;
            // Assign the copied material to the renderer
            rend.material = mMat;
        }
    }
    
    void OnDestroy() {
        // This component owns the copied material, so it is destroyed together with the component.
        if (mMat != null) Destroy(mMat);
    }
}
