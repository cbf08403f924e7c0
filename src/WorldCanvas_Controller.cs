using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The world-space canvas of the tanks' HP bars (pool 500, an Image each). Every frame each bar
/// sits at its tank's GUI point and faces the current camera; a tank's bar turns red while that
/// tank attacks.
/// </summary>
public class WorldCanvas_Controller : MonoBehaviour
{
    public static WorldCanvas_Controller Instance;

    private readonly Dictionary<Transform, GameObject> bars = new Dictionary<Transform, GameObject>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// A full, white HP bar from pool 500 kept over _point until RemoveTank.
    /// </summary>
    public GameObject AddTank(Transform _point)
    {
        GameObject bar = FastPoolManager.GetPool(500).FastInstantiate();
        bar.transform.SetParent(transform);
        bar.transform.position = _point.position;
        Image img = bar.GetComponent<Image>();
        img.fillAmount = 1;
        img.color = Color.white;
        bars[_point] = bar;
        return bar;
    }

    /// <summary>
    /// Stops placing the bar of _point; the tank gives the bar back to its pool itself.
    /// </summary>
    public void RemoveTank(Transform _point)
    {
        bars.Remove(_point);
    }

    public void StartAttackIcon(Tank_Controller _tank)
    {
        GameObject bar;
        if (bars.TryGetValue(_tank.GetGUIPoin(), out bar))
        {
            StartCoroutine(AttackIcon(_tank, bar.GetComponent<Image>()));
        }
    }

    IEnumerator AttackIcon(Tank_Controller _tank, Image _img)
    {
        _img.color = Color.red;
        while (_tank.AttackState() && bars.ContainsKey(_tank.GetGUIPoin()))
        {
            yield return null;
        }
        _img.color = Color.white;
    }

    void LateUpdate()
    {
        Quaternion facing = CameraController.init.GetCurCam().transform.rotation;
        foreach (KeyValuePair<Transform, GameObject> bar in bars)
        {
            bar.Value.transform.SetPositionAndRotation(bar.Key.position, facing);
        }
    }
}
