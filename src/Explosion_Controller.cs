/*
 * Flashes the light on each enable: intensity rises to amountLight over about 0.2 s, then fades
 * over about 0.33 s.
 */
using UnityEngine;
using System.Collections;
public class Explosion_Controller : MonoBehaviour {
    [SerializeField]
    Light myLight;
    [SerializeField]
    float amountLight=1;

    void OnEnable()
    {
        StartCoroutine(ShowLight());
    }
    /// <summary>
    /// Stopping here lets the next enable restart the flash.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
    }
    IEnumerator ShowLight()
    {
        for (float i = 0; i < 1; i += Time.deltaTime * 5)
        {
            myLight.intensity = i * amountLight;
            yield return null;
        }
        for (float i = 1; i > 0; i -= Time.deltaTime * 3)
        {
            myLight.intensity = i * amountLight;
            yield return null;
        }
    }
}
