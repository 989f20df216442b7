/*
 * Puts one shared mesh on every cube of a map grid. Start keys each mesh by its name without a
 * leading "cube_", and SetMesh looks the requested variant up there, falling back to the first
 * mesh. Generate, run from Reset in the editor, collects the child filters and lays the children
 * out as a 6 by 6 grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MapCubeMatrix : MonoBehaviour
{
    [SerializeField] private Mesh[] meshes;
    [SerializeField] private MeshFilter[] meshFilters;

    private Dictionary<string, Mesh> meshMap;
    
    private void Start()
    {
        meshMap = new Dictionary<string, Mesh>();
        foreach (var mesh in meshes)
        {
            string name = mesh.name.StartsWith("cube_") ? mesh.name.Substring(5) : mesh.name;
            // A later mesh with the same key overwrites an earlier one, so "cube_ice" and "ice"
            // both land on "ice".
            meshMap[name] = mesh;
        }
    }

    public void SetMesh(string meshName)
    {
        // Relies on Start having built meshMap; a null, empty or unknown name gets meshes[0].
        if (string.IsNullOrEmpty(meshName) || !meshMap.TryGetValue(meshName, out var mesh))
        {
            mesh = meshes[0];
        }
        
        foreach (var meshFilter in meshFilters)
        {
            meshFilter.mesh = mesh;
        }
    }
    
    private void Generate()
    {
        // Children come in hierarchy order and must number at least 36 for the grid below.
        GameObject[] children = GetComponentsInChildren<Transform>().Select(t => t.gameObject).Where(g => g != gameObject).ToArray();
        meshFilters = children.Select(g => g.GetComponent<MeshFilter>()).ToArray();

        int width = 6, height = 6;

        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // The -2.5 offset centres the six-unit grid on the parent: x 0 sits at -2.5 and x
                // 5 at 2.5.
                Vector3 pos = new Vector3(-2.5f + x, 0, -2.5f + y);

                // Children fill the grid row by row, so x 1, y 2 takes child 13.
                var meshObj = children[x + y * width];
                
                meshObj.name = $"{x}|{y}";
                meshObj.transform.localPosition = pos;
            }
        }
    }

    private void Reset()
    {
        Generate();
    }
}
