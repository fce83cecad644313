using UnityEngine;
using System.Collections.Generic;

public class MeshMerger
{
    public MeshMerger(GameObject pGameObject)
    {
        // Requires at least one MeshFilter in the object or its children; otherwise indexing
        // element 0 throws.
        MeshFilter[] rMeshFilters = pGameObject.GetComponentsInChildren<MeshFilter>(); //gather all meshfilters

        // The first mesh seeds the vertex, normal and UV lists; the loop adds the rest starting at
        // index 1.
        List<Vector3> rMeshVertices = new List<Vector3>(rMeshFilters[0].mesh.vertices); //List to hold all the vertices of all the meshes
        List<Vector3> rMeshNormals = new List<Vector3>(rMeshFilters[0].mesh.normals); //list to hold all the normals of all the meshes
        List<Vector2> rMeshUVs = new List<Vector2>(rMeshFilters[0].mesh.uv); //list to hold all the UV's of all the meshes
        List<Vector4> rQuadsEdgesVertice = new List<Vector4>(); //list to hold the smallest and biggest positions

        addQuads(rQuadsEdgesVertice, rMeshFilters[0]);
        for (int i = 1; i < rMeshFilters.Length; i++)
        {
            // The index is passed along with the filter.
            addMesh(rMeshFilters[i], rMeshVertices, rMeshNormals, rMeshUVs, i);
        }
    }

    private void addQuads(List<Vector4> pPrevQuads, MeshFilter pMeshFilter)
    {
    }

    private void addMesh(MeshFilter pFilter, List<Vector3> pVertices, List<Vector3> pNormals, List<Vector2> pUvs, int pIndex)
    {
    }

    private Texture2D mergeTextures(MeshFilter[] pMeshes)
    {
        return new Texture2D(1, 1);
    }
}
