/*
 * Static helper that sets one named float shader property to the same value on every given
 * material.
 */
using UnityEngine;

public class FMaterialUtil 
{
    private FMaterialUtil ()
    {
    }

    public static void changeMaterialFloatProperty(Material[] pMaterials, float pValue, string pName)
    {
        int rLenght = pMaterials.Length;
        for (int i = 0; i < rLenght; i++)
        {
            pMaterials[i].SetFloat(pName, pValue);
        }
    }
}
