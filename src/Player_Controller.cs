using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's gun in battle, on each gun prefab (pool 1000 + gun) next to its Gun_Controller.
/// It shoots along the centre of the current camera, takes hits from enemy tanks and keeps the
/// round's counters. Each upgrade level (myGunsUpgrades[gun, 0..2], up to 20) adds 5% to the
/// gun's damage, hit points and reload speed. A drag turns the gun by turnSpeed degrees per pixel
/// (scaled down with the scope's field of view), its pitch kept between -20 (up) and 10 (down).
/// </summary>
public class Player_Controller : MonoBehaviour
{
    public static Player_Controller init;

    /// <summary>Kills this round, each counted once.</summary>
    public ObscuredInt tankKilledOverAll;
    /// <summary>Kills this round by tank ID - 1 (seven types).</summary>
    public ObscuredInt[] tankKilledByTypes = new ObscuredInt[7];
    /// <summary>Tanks stopped for repair right now.</summary>
    public ObscuredInt tankStay;
    /// <summary>Tanks burning right now.</summary>
    public ObscuredInt tankInFire;
    /// <summary>Ammo-rack explosions in a row.</summary>
    public ObscuredInt hitBoeukladka;
    /// <summary>Kills in a row; a miss clears it.</summary>
    public int killRow;
    /// <summary>Enemy tanks destroyed by the allied T34.</summary>
    public int killedByTanks;
    /// <summary>Seconds alive this round.</summary>
    public ObscuredFloat timeLived;
    /// <summary>The gun's combined mesh, set by BakeToOnce.</summary>
    public GameObject myMesh;

    [SerializeField] private float reloadTime = 3;
    [SerializeField] private int armorBreak = 10;
    [SerializeField] private float turnSpeed = 0.1f;
    /// <summary>The scope's least field of view, handed to GUI_Controller.ChengeMinZoom at start.</summary>
    [SerializeField] private float minZoom = 10;
    /// <summary>Layers the shot can hit; the builder leaves out the gun's own layer.</summary>
    [SerializeField] private LayerMask shootMask = Physics.DefaultRaycastLayers;

    private const float upgradeStep = 0.05f;

    private float dmg;
    private float hp;
    private int shell;
    private bool scoped;
    private int shots;
    private int hits;
    private float yaw;
    private float pitch;

    void Awake()
    {
        init = this;
    }

    void Start()
    {
        Gun_Controller gun = GetComponent<Gun_Controller>();
        SaveDataClass data = Core.myData;
        int n = data.currentGun;
        dmg = gun.dmg * (1 + upgradeStep * (int)data.myGunsUpgrades[n, 0]);
        hp = gun.hp * (1 + upgradeStep * (int)data.myGunsUpgrades[n, 1]);
        reloadTime /= 1 + upgradeStep * (int)data.myGunsUpgrades[n, 2];
        yaw = transform.eulerAngles.y;
        GUI_Controller.init.HitPlayerChangeHp((int)hp);
        GUI_Controller.init.ChengeMinZoom(minZoom);
        SwitchShell(0);
    }

    void Update()
    {
        if (hp > 0)
        {
            timeLived += Time.deltaTime;
        }
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Moved)
            {
                float speed = turnSpeed * CameraController.init.GetCurCam().fieldOfView / 60;
                yaw += touch.deltaPosition.x * speed;
                pitch = Mathf.Clamp(pitch - touch.deltaPosition.y * speed, -20, 10);
                transform.rotation = Quaternion.Euler(pitch, yaw, 0);
            }
        }
    }

    /// <summary>
    /// Fires the selected shell when the reload (the shoot button's fill) is complete. Shell 0 is
    /// unlimited; shells 1 (fugas: sets the fuel tank on fire), 2 (podkal: breaks armorBreak armor)
    /// and 3 (comul: ignores armor) spend ammunition. A track hit shows the module pop-up's icon 0
    /// for the repair (10 s, 12 s in a timed level), a fugas hit icon 1 for the fire (16 s).
    /// </summary>
    public void GunShoot()
    {
        Image reload = GUI_Controller.init.getShootBtnImg();
        if (reload.fillAmount < 1)
        {
            return;
        }
        SaveDataClass data = Core.myData;
        if (shell != 0)
        {
            if (data.myGunsAmmo[(int)data.currentGun, shell] <= 0)
            {
                return;
            }
            data.myGunsAmmo[(int)data.currentGun, shell]--;
            GUI_Controller.init.UpdateShellCount(shell);
        }
        StartCoroutine(Reload(reload));
        shots++;

        Ray ray = CameraController.init.GetCurCam().ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
        RaycastHit hit;
        Tank_Controller tank = null;
        if (Physics.Raycast(ray, out hit, 1000, shootMask))
        {
            tank = hit.collider.transform.root.GetComponent<Tank_Controller>();
        }
        if (tank == null || tank.death)
        {
            killRow = 0;
            return;
        }
        hits++;
        string part = hit.collider.tag;
        if (part == "LeftTrack")
        {
            tank.HitLeftTrack();
            GUI_Controller.init.HitShells(0, hit.point, tank.timeLevel ? 12 : 10);
        }
        else if (part == "RightTrack")
        {
            tank.HitRightTrack();
            GUI_Controller.init.HitShells(0, hit.point, tank.timeLevel ? 12 : 10);
        }
        if (shell == 1)
        {
            tank.HitBak();
            GUI_Controller.init.HitShells(1, hit.point, 16);
        }
        else if (shell == 2)
        {
            tank.BreakArmor(armorBreak);
        }
        float damage = dmg;
        if (shell != 3)
        {
            damage -= tank.GetArmor();
        }
        if (tank.GetDmg((int)Mathf.Max(damage, 0), hit.point, part == "Top"))
        {
            killRow++;
        }
    }

    /// <summary>
    /// Fills the shoot button from 0 to 1 over the reload time.
    /// </summary>
    IEnumerator Reload(Image _img)
    {
        for (float t = 0; t < reloadTime; t += Time.deltaTime)
        {
            _img.fillAmount = t / reloadTime;
            yield return null;
        }
        _img.fillAmount = 1;
    }

    /// <summary>
    /// Hits per shot in percent; 0 before the first shot.
    /// </summary>
    public float GetAccuruty()
    {
        if (shots == 0)
        {
            return 0;
        }
        return hits * 100f / shots;
    }

    public void GunScope()
    {
        scoped = !scoped;
        CameraController.init.Scope(scoped);
        GUI_Controller.init.ShowHideScope(scoped);
    }

    public void SwitchShell(int _n)
    {
        shell = _n;
        GUI_Controller.init.UpdateShellIcon(_n);
        GUI_Controller.init.NextShellMark(_n);
    }

    public void Pause(bool _pause)
    {
        Time.timeScale = _pause ? 0 : 1;
    }

    /// <summary>
    /// A hit from an enemy tank; the round ends when the hit points reach 0.
    /// </summary>
    public void GetHit(float _dmg)
    {
        if (hp <= 0)
        {
            return;
        }
        hp = Mathf.Max(hp - _dmg, 0);
        GUI_Controller.init.HitPlayerChangeHp((int)hp);
        if (hp <= 0)
        {
            GUI_Controller.init.EndRoundAndGetReward();
        }
    }
}
