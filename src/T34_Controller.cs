using System.Collections;
using UnityEngine;

/// <summary>
/// The allied T34 (tag T34, on the object with its collider), from pool 1502. Every shootDelay
/// seconds it turns to the nearest live enemy tank within shootDistance and hits it for dmg. It
/// goes back to its pool when its hit points run out.
/// </summary>
public class T34_Controller : MonoBehaviour
{
    [SerializeField] private float maxHp = 300;
    [SerializeField] private int dmg = 30;
    [SerializeField] private float shootDistance = 60;
    [SerializeField] private float shootDelay = 3;

    private float hp;

    /// <summary>
    /// Full hit points and a new round of shooting each time it comes from the pool.
    /// </summary>
    void OnEnable()
    {
        hp = maxHp;
        StartCoroutine(Shoot());
    }

    IEnumerator Shoot()
    {
        while (true)
        {
            yield return new WaitForSeconds(shootDelay);
            Tank_Controller target = null;
            float nearest = shootDistance;
            foreach (Tank_Controller tank in FindObjectsOfType<Tank_Controller>())
            {
                float distance = Vector3.Distance(transform.position, tank.transform.position);
                if (!tank.death && distance < nearest)
                {
                    nearest = distance;
                    target = tank;
                }
            }
            if (target != null)
            {
                Vector3 direction = target.transform.position - transform.position;
                direction.y = 0;
                transform.rotation = Quaternion.LookRotation(direction);
                target.GetDmgByTank(dmg, target.transform.position, transform, false);
            }
        }
    }

    /// <summary>
    /// A hit from an enemy tank; returns true when it destroys the T34.
    /// </summary>
    public bool GetDmg(float _dmg, Vector3 _point, bool _top, Transform _attacker)
    {
        hp -= _dmg;
        if (hp > 0)
        {
            return false;
        }
        FastPoolManager.GetPool(gameObject).FastDestroy(gameObject);
        return true;
    }
}
