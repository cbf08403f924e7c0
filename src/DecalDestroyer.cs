/*
 * Destroys its game object lifeTime seconds after Start runs.
 */
using UnityEngine;
using System.Collections;

public class DecalDestroyer : MonoBehaviour
{
    public float lifeTime = 5;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(lifeTime);
        Destroy(gameObject);
    }

}
