/*
 * Turns the plane to face the camera each frame and tints its material with glowColor times dot
 * before rendering.
 */
using System;
using UnityEngine;

[Serializable]
public partial class GlowPlaneAngleFade :
    MonoBehaviour
{
    public GlowPlaneAngleFade()
    {
        glowColor = Color.grey;
        dot = 0.5f;
    }

    public virtual void Start()
    {
        if (!cameraTransform)
            cameraTransform = Camera.main.transform;
    }

    public virtual void Update()
    {
        this.transform.LookAt(cameraTransform.position);
    }

    public virtual void OnWillRenderObject()
    {
        // Sets the shared material, so every renderer using it changes too.
        this.renderer.sharedMaterial.SetColor("_TintColor", (glowColor * dot));
    }
}
