using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collects the materials of every renderer under a transform.
/// </summary>
public static class GetAllMaterials
{
    /// <summary>
    /// The materials of all renderers of pRoot and its children, without those whose shader is
    /// named in pExcludedShaderNames.
    /// </summary>
    public static Material[] getAllMaterials(Transform pRoot, string[] pExcludedShaderNames)
    {
        List<Material> lMaterials = new List<Material>();
        foreach (Renderer lRenderer in pRoot.GetComponentsInChildren<Renderer>(true))
        {
            foreach (Material lMaterial in lRenderer.materials)
            {
                if (lMaterial == null)
                    continue;
                if (lMaterial.shader != null && Array.IndexOf(pExcludedShaderNames, lMaterial.shader.name) != -1)
                    continue;

                lMaterials.Add(lMaterial);
            }
        }

        return lMaterials.ToArray();
    }
}
