using System.Collections;
using UnityEngine;

/// <summary>
/// The air strike's plane (pool 1500). It flies at speed units per second at its own height to
/// the point above the target and bombs it: each live tank within killRadius of the target is
/// destroyed, each one within hitRadius is hit. It flies on for flyAway seconds, then goes back
/// to its pool.
/// </summary>
public class Aeroplane_Controller : MonoBehaviour
{
    [SerializeField] private float speed = 50;
    [SerializeField] private float killRadius = 10;
    [SerializeField] private float hitRadius = 30;
    [SerializeField] private float flyAway = 2;

    public void Init(Vector3 _target)
    {
        StartCoroutine(Fly(_target));
    }

    IEnumerator Fly(Vector3 _target)
    {
        Vector3 over = new Vector3(_target.x, transform.position.y, _target.z);
        Vector3 direction = (over - transform.position).normalized;
        transform.rotation = Quaternion.LookRotation(direction);
        while (transform.position != over)
        {
            transform.position = Vector3.MoveTowards(transform.position, over, speed * Time.deltaTime);
            yield return null;
        }
        foreach (Tank_Controller tank in FindObjectsOfType<Tank_Controller>())
        {
            float distance = Vector3.Distance(tank.transform.position, _target);
            if (tank.death || distance >= hitRadius)
            {
                continue;
            }
            if (distance < killRadius)
            {
                tank.DestroyTank();
            }
            else
            {
                tank.HitTank();
            }
        }
        for (float t = 0; t < flyAway; t += Time.deltaTime)
        {
            transform.position += direction * speed * Time.deltaTime;
            yield return null;
        }
        FastPoolManager.GetPool(1500).FastDestroy(gameObject);
    }
}
