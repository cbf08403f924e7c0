using UnityEngine;

public class Water_Controller : MonoBehaviour
{

    [SerializeField] private Renderer myRenderer;
    [SerializeField] private float speed;

    // Update is called once per frame
    void Update()
    {
        // Moves the texture right at speed units per second, independent of frame rate.
        myRenderer.material.mainTextureOffset += Vector2.right * Time.deltaTime * speed;
    }
}
