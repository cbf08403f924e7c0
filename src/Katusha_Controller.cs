using System.Collections;
using UnityEngine;

/// <summary>
/// The Katusha rocket launcher (pool 1503), placed on the tapped point. Its salvo is rockets
/// rockets, one every interval seconds; each rocket hits every live tank within range of it.
/// After the salvo it goes back to its pool.
/// </summary>
public class Katusha_Controller : MonoBehaviour
{
    [SerializeField] private int rockets = 8;
    [SerializeField] private float interval = 0.25f;
    [SerializeField] private float range = 40;

    public void InitKatusha()
    {
        StartCoroutine(Salvo());
    }

    IEnumerator Salvo()
    {
        for (int i = 0; i < rockets; i++)
        {
            yield return new WaitForSeconds(interval);
            foreach (Tank_Controller tank in FindObjectsOfType<Tank_Controller>())
            {
                if (!tank.death && Vector3.Distance(tank.transform.position, transform.position) < range)
                {
                    tank.HitTank();
                }
            }
        }
        FastPoolManager.GetPool(1503).FastDestroy(gameObject);
    }
}
