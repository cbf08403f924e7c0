/*
 * Merges the bakeParts objects into one combined mesh at start through MB3_MeshBaker, then sets up
 * the renderer of the result. The renderer's shadows follow the shadow flag and reflection probes
 * are turned off. The result is put on layer 8 when Hungar_Camera.init exists, gets the active
 * skin unless statickObtacle is set, and can be parented to this object. Other methods destroy or
 * show the combined object or swap its skin. SwitchTexture needs mySMR, which is set only by the
 * non-static branch.
 */
using UnityEngine;

public class BakeToOnce : MonoBehaviour
{
    [SerializeField]
    MB3_MeshBaker myMB;
    [SerializeField]
    GameObject[] bakeParts;
    [SerializeField]
    Material[] mySkins;
    [SerializeField]
    bool shadow;
    [SerializeField]
    bool resultToParent;
    [SerializeField]
    bool statickObtacle;
    Renderer mySMR;

    // Start is called before the first frame update
    void Start()
    {
        CombineGun();

    }
    /// <summary>
    /// Обновить меш
    /// </summary>
    void CombineGun()
    {
        // Adds every bake part with no deletions, then Apply builds the mesh; every later step
        // reads the resulting resultSceneObject.
        myMB.AddDeleteGameObjects(bakeParts, null, true);
        myMB.Apply();
        if (shadow == false)
            myMB.meshCombiner.resultSceneObject.GetComponentInChildren<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        else
        {
            myMB.meshCombiner.resultSceneObject.GetComponentInChildren<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            myMB.meshCombiner.resultSceneObject.GetComponentInChildren<Renderer>().reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
        }
        
        if (GetComponent<Player_Controller>()!=null)
        {
            // Hands the combined object to a Player_Controller on the same GameObject when there
            // is one.
            GetComponent<Player_Controller>().myMesh = myMB.meshCombiner.resultSceneObject;
        }
        if (Hungar_Camera.init!=null)
        {
            myMB.meshCombiner.resultSceneObject.GetComponentInChildren<Renderer>().gameObject.layer = 8;
        }
        myMB.meshCombiner.resultSceneObject.GetComponentInChildren<Renderer>().reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;

        if (statickObtacle == false)
        {
            mySMR = myMB.meshCombiner.resultSceneObject.GetComponentInChildren<Renderer>();
            // Picks the skin for the current gun; the index from Core.GetActiveSkin must fall
            // inside mySkins.
            mySMR.material = mySkins[Core.GetActiveSkin(Core.myData.currentGun)];
        }

        if (resultToParent)
        {
            myMB.meshCombiner.resultSceneObject.transform.SetParent(transform);
        }

    }
    /// <summary>
    /// Очистить старый меш
    /// </summary>
    public void ClearMesh()
    {
        Destroy(myMB.meshCombiner.resultSceneObject);
        
    }

    internal void SwitchTexture(int _num)
    {
        // mySMR stays null when statickObtacle is true or before Start has run.
        if (mySMR==null)
        {
            Debug.LogError("SMR == null");
            return;
        }
        mySMR.material = mySkins[_num];
    }

    public void ShowGUN(bool _value)
    {
        // Toggles the combined object, not the original bake parts.
        myMB.meshCombiner.resultSceneObject.SetActive(_value);
    }
}
