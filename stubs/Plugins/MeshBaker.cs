// Stand-in for Mesh Baker's MB3_MeshBaker: "combines" parts into one new object with one renderer.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Remembers the parts given to AddDeleteGameObjects; Apply makes a new object "CombinedMesh-&lt;name&gt;"
/// (at the world origin, as combined meshes are in world space) with one child holding a MeshRenderer,
/// and sets <see cref="meshCombiner"/> to a combiner holding it.
/// </summary>
public class MB3_MeshBaker : MonoBehaviour
{
    /// <summary>Made by Apply.</summary>
    public MB3_MeshCombiner meshCombiner;

    List<GameObject> parts = new List<GameObject>();
    bool disableRenderers;

    public void AddDeleteGameObjects(GameObject[] _add, GameObject[] _delete, bool _disableRenderers)
    {
        parts.AddRange(_add);
        disableRenderers = _disableRenderers;
    }

    public void Apply()
    {
        GameObject result = new GameObject("CombinedMesh-" + name);
        GameObject mesh = new GameObject(name + "-mesh");
        mesh.transform.SetParent(result.transform);
        mesh.AddComponent<MeshRenderer>();
        meshCombiner = new MB3_MeshCombiner { resultSceneObject = result };
        if (disableRenderers)
        {
            foreach (GameObject part in parts)
            {
                Renderer renderer = part.GetComponent<Renderer>();
                if (renderer != null)
                {
                    renderer.enabled = false;
                }
            }
        }
    }
}

/// <summary>The combiner of a baker: the object Apply made.</summary>
public class MB3_MeshCombiner
{
    public GameObject resultSceneObject;
}
