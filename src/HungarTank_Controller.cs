using UnityEngine;

/// <summary>
/// An enemy tank shown in the garage's preview. The camera stands 1.5 times its size away (size 4
/// unless the scene sets it).
/// </summary>
public class HungarTank_Controller : MonoBehaviour
{
    [SerializeField] private float size = 4;

    public float GetBounds()
    {
        return size * 1.5f;
    }
}
