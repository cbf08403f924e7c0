using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The endless battle: places the player's gun, sends waves of enemy tanks and keeps the live
/// ones, the allied T34 (pool 1502) and the mines. A wave starts when no tank of the last one is
/// left (checked every wavePause seconds): wave n brings n tanks (at most one per spawn point),
/// each from a pool picked at random among the first n of tankPools. A tank that comes within
/// mineRadius of a mine is destroyed and the mine goes back to pool 1501.
/// </summary>
public class Spawner_Controller : MonoBehaviour
{
    public static Spawner_Controller instant;

    public bool gameStarted;
    /// <summary>The allied T34, once made.</summary>
    public GameObject t34;
    /// <summary>Set when the paths must be found again; Update then does it for every live tank.</summary>
    public bool recalculattePath;

    [SerializeField] private Transform gunPosition;
    /// <summary>Enemy tank pool ids, easiest first.</summary>
    [SerializeField] private int[] tankPools;
    [SerializeField] private Transform[] spawnPoints;
    [SerializeField] private Transform t34Point;
    [SerializeField] private float wavePause = 5;
    [SerializeField] private float mineRadius = 3;

    private readonly List<Tank_Controller> tanks = new List<Tank_Controller>();
    private readonly List<Transform> mines = new List<Transform>();

    void Awake()
    {
        instant = this;
    }

    /// <summary>
    /// Tanks start here unless the tutorial is running; its HidePanels starts them then.
    /// </summary>
    void Start()
    {
        Core.playCountAds++;
        GameObject gun = FastPoolManager.GetPool(Core.GetActiveGun() + 1000).FastInstantiate();
        gun.transform.position = gunPosition.position;
        gun.transform.rotation = gunPosition.rotation;
        GUI_Controller.init.LoadEndLessLevel();
        if (FindObjectOfType<TutCanvas_Controller>() == null || PlayerPrefs.GetInt("Tut") == 2)
        {
            StartSpawnTanks();
        }
    }

    public void StartSpawnTanks()
    {
        gameStarted = true;
        foreach (Quest q in Core.myData.myActiveQuests)
        {
            if (q != null && q.myQType == Quest.TypeQuest.killTanksPerGame)
            {
                q.progress = 0;
            }
        }
        StartCoroutine(Waves());
    }

    IEnumerator Waves()
    {
        int wave = 0;
        while (gameStarted)
        {
            if (tanks.Count == 0)
            {
                wave++;
                for (int i = 0; i < Mathf.Min(wave, spawnPoints.Length); i++)
                {
                    SpawnTank(tankPools[Random.Range(0, Mathf.Min(wave, tankPools.Length))], spawnPoints[i]);
                }
            }
            yield return new WaitForSeconds(wavePause);
        }
    }

    void SpawnTank(int _pool, Transform _point)
    {
        GameObject go = FastPoolManager.GetPool(_pool).FastInstantiate();
        go.transform.position = _point.position;
        go.transform.rotation = _point.rotation;
        Tank_Controller tank = go.GetComponent<Tank_Controller>();
        tank.InstantiateTank(Player_Controller.init.transform.position);
        tanks.Add(tank);
    }

    public void RemoveTank(Tank_Controller _tank)
    {
        tanks.Remove(_tank);
    }

    /// <summary>
    /// Ends the round's tanks without counting them as kills.
    /// </summary>
    public void DestroyAllTanks()
    {
        foreach (Tank_Controller tank in tanks)
        {
            tank.SilentDestroy();
        }
        tanks.Clear();
    }

    public void CreateT34()
    {
        t34 = FastPoolManager.GetPool(1502).FastInstantiate();
        t34.transform.position = t34Point.position;
        t34.transform.rotation = t34Point.rotation;
    }

    public void AddMine(Transform _mine)
    {
        mines.Add(_mine);
    }

    void Update()
    {
        if (recalculattePath)
        {
            recalculattePath = false;
            foreach (Tank_Controller tank in tanks)
            {
                if (!tank.death)
                {
                    tank.NewPathCalculate(Player_Controller.init.transform.position);
                }
            }
        }
        for (int m = mines.Count - 1; m >= 0; m--)
        {
            Transform mine = mines[m];
            bool exploded = false;
            for (int i = tanks.Count - 1; i >= 0; i--)
            {
                if (Vector3.Distance(tanks[i].transform.position, mine.position) < mineRadius)
                {
                    tanks[i].DestroyTank();
                    exploded = true;
                }
            }
            if (exploded)
            {
                mines.RemoveAt(m);
                FastPoolManager.GetPool(1501).FastDestroy(mine.gameObject);
            }
        }
    }
}
