/*
 * Drives one enemy tank on a NavMesh: it moves toward a stored destination, searches for the
 * player or the T34 object, aims turret and gun, and fires tracer shells whose hits damage those
 * targets. InstantiateTank resets a pooled tank and starts the Rotate and CheckEnemyAndAttack
 * coroutines. Update then runs a small state machine on myTankState (stay, move, attack), and
 * SwitchState resets timers and agent speed on each change. Damage arrives through GetDmg,
 * GetDmgByTank and GetDmgByFire; at zero hp each spawns a wreck, unregisters the HP bar and
 * spawner entry, and hands the object back to a FastPoolManager pool. Kills, burning tanks and
 * stopped tanks update shared counters on Player_Controller.init, and update quest progress and
 * achievement flags in Core.myData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using DG.Tweening;

public class Tank_Controller : MonoBehaviour {

    //===========================================================

    public bool timeLevel;
    /// <summary>
    /// Save data taken from Core.myData in Start; its achievement flags and five active quest slots
    /// are read and written on hits and kills.
    /// </summary>
    SaveDataClass mySDC;

    /// <summary>
    /// Base hit points; InstantiateTank grows it once by level, and hp is reset to it, so hp never
    /// exceeds maxHP.
    /// </summary>
    [SerializeField]
    int maxHP = 10;
    [SerializeField]
    int baseArmor = 30;
    [SerializeField]
    int shootDistance = 40;
    /// <summary>
    /// Damage passed to the player or T34 by ShootAnimation; as a float it grows by exact
    /// fractions, unlike the int stats.
    /// </summary>
    [SerializeField]
    float dmg = 10;

    /// <summary>
    /// Selects the tracer pool (1 gives 304, any other value 305), the wreck pool ID + 60, the pool
    /// the tank returns to, and the quest checks for ID 1 and 7. It also indexes tankKilledByTypes
    /// at ID - 1, so it must be at least 1.
    /// </summary>
    [SerializeField]
    int ID;

    /// <summary>
    /// Scales stats in InstantiateTank, sets the return pool for standart tanks as ID + tankLevel *
    /// 5, and counts for the killEliteTank quest when at least 1.
    /// </summary>
    [SerializeField]
    int tankLevel;
    //==========================Precalculation

    //==========================Body
    [SerializeField]
    Transform gun;
    [SerializeField]
    Transform top;

    /// <summary>
    /// Track textures are scrolled through mainTextureOffset to animate driving and turning;
    /// GetTracks returns both objects.
    /// </summary>
    [SerializeField]
    Renderer leftTrack;
    [SerializeField]
    Renderer rightTrack;

    /// <summary>
    /// Tilted toward the ground normal by Rotate; bodyLOD1 copies its rotation, and wrecks spawn
    /// with it.
    /// </summary>
    [SerializeField]
    Transform bodyLOD0;
    [SerializeField]
    Transform bodyLOD1;
    //==========================Body

    //=========================Move states
    [SerializeField]
    float maxSpeed = 1f;
    [SerializeField]
    float scopeSpeed = 0.1f;
    [SerializeField]
    float turnSpeed = 0.1f;
    [SerializeField]
    float acceleration = 0.1f;
    [SerializeField]
    float shootDelay = 3;
    /// <summary>
    /// Update acts on stay, move and attack only; in repair the Repair coroutine alone drives the
    /// hull.
    /// </summary>
    Tank_Controller.TankState myTankState = TankState.move;

    /// <summary>
    /// Null while searching; CheckEnemyAndAttack loops only while it is null.
    /// </summary>
    [SerializeField]
    Transform target;
    //========================= Move states

    [SerializeField]
    int armor;
    [SerializeField]
    Transform toplivnibak;
    [SerializeField]
    Transform boeucladka;

    /// <summary>
    /// Anchor for the world-canvas HP bar; RemoveTank uses it as the key.
    /// </summary>
    [SerializeField]
    Transform guiPosition;
    /// <summary>
    /// Muzzle flash, shown while a tracer is in flight; tracers and shot casts start from its
    /// position.
    /// </summary>
    [SerializeField]
    GameObject shootFX;

    /// <summary>
    /// Layers hit by the line-of-sight and shot line casts.
    /// </summary>
    [SerializeField]
    LayerMask myMask;
    int hp;
    /// <summary>
    /// True while a fire effect is live; each true value matches one increment of tankInFire, and
    /// every path that clears it decrements once.
    /// </summary>
    bool inFire;
    /// <summary>Set once the level growth is in the stats, so a pooled tank does not grow again.</summary>
    bool levelApplied;
    /// <summary>
    /// Timer shared by three states: stay waits 10 s on it, while move and attack re-check every 2
    /// s. States reset it when they act on it.
    /// </summary>
    float delayTimer;
    /// <summary>
    /// World-canvas HP bar whose fillAmount is hp / maxHP; it returns to pool 500 on death.
    /// </summary>
    Image myHPImg;
    /// <summary>
    /// Set by KillTankData and at the end of GetDmg's kill path, cleared in InstantiateTank; GetDmg
    /// ignores hits while it is set.
    /// </summary>
    public bool death;
    //===========================================================
    [SerializeField]
    NavMeshAgent myAgent;
    [SerializeField]
    int minTurnAngle;
    /// <summary>
    /// Last measured heading error, clamped to 0..90 and refreshed every 2 s in the move state.
    /// </summary>
    float angleTurn;
    float shootTimer;
    Quaternion targetRot;
    /// <summary>
    /// Agent path stored by Repair while the agent is disabled, and restored afterwards.
    /// </summary>
    NavMeshPath myPath;

    /// <summary>
    /// Enabled only during Repair, while the agent is off, so other agents path around the stopped
    /// tank. Update turns it off whenever the agent is enabled.
    /// </summary>
    NavMeshObstacle myObtacle;

    GUI_Controller guiCon;
    WorldCanvas_Controller wordCon;
    Vector3 moveToPosition;

    Coroutine attackCor;

    [SerializeField]
    TankType myTankType;
    [SerializeField]
    shellTupe myShellType;

    enum TankState
    {
        stay,
        move,
        rotate,
        attack,
        repair
    }

    enum TankType
    {
        motocycle,
        standart,
        artillery
    }

    /// <summary>
    /// Only its use in ShootAnimation's effect choice gives the members meaning.
    /// </summary>
    enum shellTupe
    {
        bullet,
        smallShell,
        mediumSHell,
        bigShell,
        bomb
    }
    /// <summary>
    /// Running Repair coroutine, kept so a new track hit can stop and restart it.
    /// </summary>
    Coroutine myCor;
    /// <summary>
    /// Running TankInFire coroutine, kept so a new ignition can stop and replace it.
    /// </summary>
    Coroutine fireCor;

    /// <summary>
    /// Returns ID as the tank's power value.
    /// </summary>
    public int GetTankPower()
    {
        return ID;
    }
    /// <summary>
    /// Resets armor and hp from their current maxima. Only on time levels does it register the HP
    /// bar here; other tanks register in InstantiateTank.
    /// </summary>
    private void Start()
    {
        mySDC = Core.myData;
        armor = baseArmor;

        hp = (int)maxHP;
        if (timeLevel)
        {
            guiCon = GUI_Controller.init;
            wordCon = WorldCanvas_Controller.Instance;
            if (wordCon != null)
            {
                myHPImg = wordCon.AddTank(guiPosition).GetComponent<Image>();
            }
        }
    }

    
    /// <summary>
    /// Draws the fuel and ammo hit spheres in the editor with the same radius, lossyScale.x, that
    /// GetDmg tests against.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(toplivnibak.position, toplivnibak.lossyScale.x);

        Gizmos.color = Color.yellow;

        Gizmos.DrawWireSphere(boeucladka.position, boeucladka.lossyScale.x);
    }
    /// <summary>
    /// Resets a pooled tank, applies level scaling on its first start, then starts it moving and
    /// searching for targets.
    /// </summary>
    public void InstantiateTank(Vector3 _target)
    {
        Debug.Log("Inited Tank");

        // The obstacle is looked up once and switched off so the agent can drive.
        if(myObtacle == null)
        {
            myObtacle = GetComponent<NavMeshObstacle>();
        }
        if(myObtacle != null)
        {
            myObtacle.enabled = false;
        }

        armor = baseArmor;

        guiCon = GUI_Controller.init;
        wordCon = WorldCanvas_Controller.Instance;
        // Each spawn asks the world canvas for a fresh HP bar image.
        if (wordCon != null)
        {
            myHPImg = wordCon.AddTank(guiPosition).GetComponent<Image>();
        }
        hp = (int)maxHP;
        moveToPosition = _target;
        if (myAgent != null)
        {
            if (!myAgent.enabled)
            {
                myAgent.enabled = true;
            }
            // Speed starts at zero; the move branch of Update raises it from the heading error.
            myAgent.speed = 0;
            myAgent.angularSpeed = 50 * scopeSpeed;// speed to rotation
        }
         
        // Each stat grows by (base / divisor) * tankLevel, and the int stats use integer division.
        // For a standart tank with maxHP 200 and level 3: 200 / 20 = 10, times 3 = 30, so 230.
        // With maxHP 10 the step is 0 and nothing grows. A float shootDelay of 3 at level 3 falls
        // by 0.15 * 3 to 2.55.
        if (!levelApplied)
        {
            levelApplied = true;
            switch (myTankType)
            {
                case TankType.motocycle:
                    maxHP += (maxHP / 20) * tankLevel;
                    baseArmor += (baseArmor / 40) * tankLevel;
                    shootDistance += (shootDistance / 30) * tankLevel;
                    dmg += (dmg / 20) * tankLevel;
                    maxSpeed += (maxSpeed / 10) * tankLevel;
                    acceleration += (acceleration / 10) * tankLevel;
                    scopeSpeed += (scopeSpeed / 20) * tankLevel;
                    turnSpeed += (turnSpeed / 10) * tankLevel;
                    shootDelay -= (shootDelay / 20) * tankLevel;
                    break;
                case TankType.standart:
                    maxHP += (maxHP / 20) * tankLevel;
                    baseArmor += (baseArmor / 20) * tankLevel;
                    shootDistance += (shootDistance / 20) * tankLevel;
                    dmg += (dmg / 20) * tankLevel;
                    maxSpeed += (maxSpeed / 20) * tankLevel;
                    acceleration += (acceleration / 20) * tankLevel;
                    scopeSpeed += (scopeSpeed / 20) * tankLevel;
                    turnSpeed += (turnSpeed / 20) * tankLevel;
                    shootDelay -= (shootDelay / 20) * tankLevel;
                    break;
                case TankType.artillery:
                    maxHP += (maxHP / 40) * tankLevel;
                    baseArmor += (baseArmor / 40) * tankLevel;
                    shootDistance += (shootDistance / 20) * tankLevel;
                    dmg += (dmg / 10) * tankLevel;
                    maxSpeed += (maxSpeed / 30) * tankLevel;
                    acceleration += (acceleration / 30) * tankLevel;
                    scopeSpeed += (scopeSpeed / 20) * tankLevel;
                    turnSpeed += (turnSpeed / 30) * tankLevel;
                    shootDelay -= (shootDelay / 20) * tankLevel;
                    break;
            }
        }

        // hp and armor are set again so they start from the grown maxima rather than the values
        // set above.
        hp = (int)maxHP;
        armor = (int)baseArmor;
        death = false;
        // Clearing target lets the search coroutine loop; the turret and gun are zeroed so aiming
        // starts from rest.
        target = null;
        if (top != null)
        {
            top.localEulerAngles = Vector3.zero;
        }
        if (gun != null)
        {
            gun.localEulerAngles = Vector3.zero;
        }

        myAgent.SetDestination(moveToPosition);
        SwitchState(TankState.move);


        // Rotate runs while hp > 0 and the search runs until it finds a target; the death paths
        // stop all coroutines.
        StartCoroutine(Rotate());
        StartCoroutine(CheckEnemyAndAttack());
    }
    /// <summary>
    /// Returns false only for motocycles.
    /// </summary>
    public bool CanBreakTrees()
    {
        if (myTankType == TankType.motocycle)
        {
            return false;
        }
        return true;
    }
    public Transform GetGUIPoin()
    {
        return guiPosition;
    }
    /// <summary>
    /// Returns the fuel tank point, or the root transform when none is set.
    /// </summary>
    public Transform GetBuckPoint()
    {
        if (toplivnibak != null)
        {
            return toplivnibak;
        }
        return transform;
    }

    public int GetArmor()
    {
        return armor;
    }

    /// <summary>
    /// Builds a new two-element array each call: left, then right.
    /// </summary>
    public GameObject[] GetTracks()
    {
        return new GameObject[] { leftTrack.gameObject, rightTrack.gameObject };
    }

    /// <summary>
    /// Replaces the HP bar image that damage updates.
    /// </summary>
    public void SetImg(Image _img)
    {
        myHPImg = _img;
    }

    /// <summary>
    /// Runs only for a live tank in the move state. The path is computed to moveToPosition, the
    /// destination stored by InstantiateTank, and applied only when the agent is active and
    /// enabled.
    /// </summary>
    public void NewPathCalculate(Vector3 _target)
    {
        if (hp <= 0 || myTankState != TankState.move)
        {
            return;
        }
        if (myTankState == TankState.stay)
        {
            SwitchState(TankState.move);
        }
        if (myAgent.isActiveAndEnabled)
        {
            myPath = new NavMeshPath();
            myAgent.CalculatePath(moveToPosition, myPath);

            myAgent.SetPath(myPath);
        }
    }

    /// <summary>
    /// After 2 s, repeats every 4 s until a target is set. A standart or artillery tank prefers an
    /// active T34 object, and every other case falls back to the player. Within shootDistance the
    /// tank switches to attack, takes the target, stops, and the coroutine ends.
    /// </summary>
    IEnumerator CheckEnemyAndAttack()
    {
        yield return new WaitForSeconds(2);

        while (target == null)
        {

            Transform t = null;

            if (Spawner_Controller.instant.t34 != null)
            {
                if (Spawner_Controller.instant.t34.activeSelf)
                {
                    if (myTankType == TankType.standart || myTankType == TankType.artillery)
                    {
                        t = Spawner_Controller.instant.t34.transform;
                    }
                }
            }
            if (t == null)
            {
                t = Player_Controller.init.transform;
            }


            if (t != null && t.gameObject.activeSelf)
            {
                if (myTankType == TankType.artillery)
                {
                    RaycastHit _h;
                    if (Vector3.Distance(transform.position, t.position) < shootDistance)//40
                    {
                        // Artillery also needs a clear line: the cast runs from one unit above and
                        // ahead of the turret to 1.7 units above the player, and any hit in myMask
                        // counts as blocked.
                        if (!Physics.Linecast(top.transform.position + top.transform.forward + Vector3.up, Player_Controller.init.transform.position + Vector3.up * 1.7f, out _h, myMask))
                        {

                            SwitchState(TankState.attack);
                            target = t;
                            myAgent.speed = 0;


                            yield break;
                        }
                    }
                }
                else
                {
                    if (Vector3.Distance(transform.position, t.position) < shootDistance)//40
                    {
                        SwitchState(TankState.attack);
                        target = t;
                        myAgent.speed = 0;


                        yield break;
                    }
                }
            }
            yield return new WaitForSeconds(4);
        }
    }

    IEnumerator Rotate()
    {
        while (hp > 0)
        {
            RaycastHit _hit;
            // A one-unit ray down gives the ground normal under the tank.
            Physics.Raycast(transform.position, Vector3.down, out _hit, 1);
            // Crossing the normal with -right gives a forward along the slope; on flat ground, up
            // × -right is the tank's own forward.
            Vector3 new_forward = Vector3.Cross(_hit.normal, -transform.right);
            Quaternion angle = Quaternion.LookRotation(new_forward, _hit.normal);

            // Each frame the body moves a deltaTime fraction of the remaining angle, so it eases
            // in until it is within 3 degrees. It then rests 1 s before sampling again.
            while (Quaternion.Angle(bodyLOD0.rotation, angle) > 3)
            {
                bodyLOD0.rotation = Quaternion.LerpUnclamped(bodyLOD0.rotation, angle, Time.deltaTime);
                if (bodyLOD1 != null)
                {
                    bodyLOD1.rotation = bodyLOD0.rotation;
                }
                yield return null;
            }
            yield return new WaitForSeconds(1);
        }
    }

    void Update()
    {
        if (timeLevel)
        {
            return;
        }
        // A tank that lost its hp through a path that did not finish the kill is finished here
        // through DestroyTank.
        if (!death && hp <= 0)
        {
            DestroyTank();
        }
        // Keeps the obstacle off whenever the agent drives, so the two are not active together.
        if (myAgent.enabled && myObtacle.enabled)
        {
            myObtacle.enabled = false;
        }
        if (myTankState == TankState.attack)
        {
            shootTimer += Time.deltaTime;
            delayTimer += Time.deltaTime;

            // Every 2 s the target, its range and the line of sight are checked again. Losing any
            // of them drops the target and starts a new search.
            if (delayTimer > 2)
            {
                if (target == null || Vector3.Distance(transform.position, target.position) > shootDistance)
                {
                    StopShooting();
                    return;
                }

                RaycastHit _h;
                if (Physics.Linecast(top.transform.position + top.transform.forward + Vector3.up, Player_Controller.init.transform.position + Vector3.up * 1.7f, out _h, myMask))
                {
                    StopShooting();
                    return;
                }
                delayTimer = 0;
            }



            if (target != null)
            {

                // The gun slerps toward the target by scopeSpeed * deltaTime per frame.
                Quaternion lookTo = Quaternion.LookRotation(target.position - gun.transform.position);
                gun.transform.rotation = Quaternion.Slerp(gun.transform.rotation, lookTo, scopeSpeed * Time.deltaTime);

                // dir points from the target to the gun, so a gun aimed exactly at the target
                // gives 180 degrees. Below 178 the gun is still more than 2 degrees off; for
                // example a 5-degree error gives 175, so it keeps aiming instead of firing.
                Vector3 dir = gun.transform.position - target.position;
                float dot = Vector3.Angle(dir, gun.transform.forward);
                if (dot < 178)
                {
                    Vector3 targetGun = target.position;
                    lookTo = Quaternion.LookRotation(targetGun - gun.transform.position);
                    gun.transform.rotation = Quaternion.Slerp(gun.transform.rotation, lookTo, scopeSpeed * Time.deltaTime);

                    if (top != null)
                    {
                        // Zeroing local y and z leaves the gun only pitching on the turret, while
                        // the turret yaws toward the target at its own height.
                        Vector3 euler = gun.localEulerAngles;

                        euler.y = 0;
                        euler.z = 0;

                        gun.localEulerAngles = euler;


                        targetGun.y = top.position.y;
                        lookTo = Quaternion.LookRotation(targetGun - top.transform.position);
                        top.transform.rotation = Quaternion.Slerp(top.transform.rotation, lookTo, scopeSpeed * Time.deltaTime);
                    }
                    dir = gun.transform.position - target.position;
                    dot = Vector3.Angle(dir, gun.transform.forward);
                }
                else
                {
                    // On target and with the delay passed, the timer resets and one shot starts.
                    if (shootTimer > shootDelay)
                    {
                        shootTimer = 0;
                        StartCoroutine(ShootAnimation());
                    }
                }
            }
            else
            {
                StopShooting();
                return;
            }
        }
        else if (myTankState == TankState.stay)
        {
            // A stopped tank tries to move again after 10 s.
            delayTimer += Time.deltaTime;
            if (delayTimer >= 10)
            {
                SwitchState(TankState.move);
                delayTimer = 0;
            }
        }
        else if (myTankState == TankState.move)
        {
            if (!myAgent.isActiveAndEnabled)
            {
                return;
            }
            // corners[1] is the next waypoint, so fewer than two corners leaves nothing to drive
            // to and the tank waits in stay.
            if (myAgent.path == null || myAgent.path.corners.Length < 2)
            {
                SwitchState(TankState.stay);
                return;
            }
            delayTimer += Time.deltaTime;
            if (delayTimer > 2)
            {
                // Every 2 s the heading error is measured on the flat plane and clamped to 0..90.
                // If it is above minTurnAngle, the agent crawls at 0.01 while the hull turns
                // toward the corner.
                Vector3 direction = myAgent.path.corners[1] - transform.position;
                direction.y = 0;
                Vector3 ff = transform.forward;
                ff.y = 0;
                angleTurn = Vector3.Angle(direction, ff);
                angleTurn = Mathf.Clamp(angleTurn, 0, 90);
                delayTimer = 0;
                if (angleTurn > minTurnAngle)
                {
                    myAgent.speed = 0.01f;
                    Vector3 targetPoint = myAgent.path.corners[1];

                    targetRot = Quaternion.LookRotation(targetPoint - transform.position, Vector3.up);
                }
            }
            if (angleTurn > minTurnAngle)
            {
                // Unclamped slerp with t = deltaTime * turnSpeed turns the hull a little each
                // frame; the tracks scroll in opposite directions to show turning in place.
                transform.rotation = Quaternion.SlerpUnclamped(transform.rotation, targetRot, Time.deltaTime * turnSpeed);

                if (leftTrack != null)
                {
                    leftTrack.material.mainTextureOffset += Vector2.up * turnSpeed * 0.02f;
                    rightTrack.material.mainTextureOffset -= Vector2.up * turnSpeed * 0.02f;
                }
            }
            else
            {
                // b is recomputed from scratch each frame, so acceleration adds only one frame's
                // worth. With maxSpeed 1, an error of 5 and minTurnAngle 10: 1 - 0.5 = 0.5, plus a
                // tiny step, gives about 0.5. An error of 0 clamps to maxSpeed, and large errors
                // clamp to 0.1.
                float b = maxSpeed - (angleTurn / minTurnAngle);
                b += Time.deltaTime * acceleration;
                b = Mathf.Clamp(b, 0.1f, maxSpeed);
                myAgent.speed = b;
            }

            if (leftTrack != null)
            {
                // Both tracks scroll forward in step with the agent speed.
                leftTrack.material.mainTextureOffset += Vector2.up * myAgent.speed * 0.02f;
                rightTrack.material.mainTextureOffset += Vector2.up * myAgent.speed * 0.02f;
            }
        }

    }

    /// <summary>
    /// Makes one decision like the move branch. When turning, it slerps by a growing k, which rises
    /// by deltaTime * turnSpeed until it reaches 0.7; at turnSpeed 1 and 60 fps that is about 42
    /// frames. Otherwise it sets the angle-scaled speed once.
    /// </summary>
    IEnumerator RotateToPath()
    {

        Vector3 direction = myAgent.path.corners[1] - transform.position;

        direction.y = 0;

        Vector3 ff = transform.forward;
        ff.y = 0;
        float _angle = Vector3.Angle(direction, ff);
        _angle = Mathf.Clamp(_angle, 0, 90);
        if (_angle > minTurnAngle)
        {
            myAgent.speed = 0.01f;
            Vector3 targetPoint = myAgent.path.corners[1];
            Quaternion targetRotation = Quaternion.LookRotation(targetPoint - transform.position, Vector3.up);

            float k = 0;
            while (k < 0.7)
            {
                transform.rotation = Quaternion.SlerpUnclamped(transform.rotation, targetRotation, k);
                yield return null;
                k += Time.deltaTime * turnSpeed;
            }
        }
        else
        {
            float b = maxSpeed - (_angle / minTurnAngle);
            b = Mathf.Clamp(b, 0.1f, maxSpeed);
            myAgent.speed = b;
        }
    }

    void SwitchState(Tank_Controller.TankState _ts)
    {
        // Time levels ignore all state changes.
        if (timeLevel)
        {
            return;
        }
        myTankState = _ts;
        switch (myTankState)
        {
            case TankState.stay:
                delayTimer = 0;
                break;
            case TankState.move:
                // Entering move requests a path only when the agent has none.
                if (!myAgent.hasPath)
                {
                    NewPathCalculate(moveToPosition);
                }
                break;
            case TankState.attack:
                shootTimer = 0;
                RaycastHit _hit;

                // Attack holds only when the first hit of a cast from the turret front to 0.7
                // units above the player is tagged Player or T34. Any other hit, or no hit, drops
                // back to move before the agent is stopped.
                if (Physics.Linecast(top.transform.position + top.transform.forward, Player_Controller.init.transform.position + Vector3.up * 0.7f, out _hit, myMask))
                {
                    if (_hit.collider.tag == "Player" || _hit.collider.tag == "T34")
                    {
                        if (wordCon != null)
                        {
                            wordCon.StartAttackIcon(this);
                        }
                    }
                    else
                    {
                        SwitchState(TankState.move);
                        return;
                    }
                }
                else
                {
                    SwitchState(TankState.move);
                    return;
                }
                myAgent.speed = 0;
                break;
            case TankState.repair:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Takes a tracer from pool 304 (ID 1) or 305 and moves it 200 units per second from the
    /// muzzle. MoveTowards lands exactly on the target, which ends the exact comparison. The trail
    /// is cleared before the tracer goes back to the pool.
    /// </summary>
    IEnumerator MoveShell(Vector3 targetPosition)
    {
        int nS = 0;
        if (ID == 1)
        {
            nS = 304;
        }
        else
        {
            nS = 305;
        }
        GameObject _go = FastPoolManager.GetPool(nS).FastInstantiate();
        _go.transform.position = shootFX.transform.position;
        while (_go.transform.position != targetPosition)
        {
            _go.transform.position = Vector3.MoveTowards(_go.transform.position, targetPosition, Time.deltaTime * 200);
            yield return null;
        }
        _go.GetComponent<TrailRenderer>().Clear();
        FastPoolManager.GetPool(nS).FastDestroy(_go);
    }

    /// <summary>
    /// Same pooled tracer flight as MoveShell.
    /// </summary>
    IEnumerator MoveShellMiss(Vector3 targetPosition)
    {
        int nS = 0;
        if (ID == 1)
        {
            nS = 304;
        }
        else
        {
            nS = 305;
        }
        GameObject _go = FastPoolManager.GetPool(nS).FastInstantiate();
        _go.transform.position = shootFX.transform.position;
        while (_go.transform.position != targetPosition)
        {
            _go.transform.position = Vector3.MoveTowards(_go.transform.position, targetPosition, Time.deltaTime * 200);
            yield return null;
        }
        _go.GetComponent<TrailRenderer>().Clear();
        FastPoolManager.GetPool(nS).FastDestroy(_go);
    }

    /// <summary>
    /// Clears the target first, so the restarted search loop runs, then returns to move.
    /// </summary>
    void StopShooting()
    {
        target = null;
        StartCoroutine(CheckEnemyAndAttack());
        SwitchState(TankState.move);
    }

    /// <summary>
    /// Nudges the tank 0.1 back along the turret's forward, quickly (t grows 15 per second), then
    /// eases it back to the start position over about one second.
    /// </summary>
    IEnumerator ShootMovement()
    {
        Vector3 startPos = transform.position;
        Vector3 endPos = transform.position - top.forward * 0.1f;

        float newpos = 0f;
        while (newpos < 1)
        {
            transform.position = Vector3.Lerp(transform.position, endPos, newpos);
            Debug.Log(transform.position);
            yield return null;
            newpos += Time.deltaTime * 15;
        }
        newpos = 0;
        while (newpos < 1)
        {
            transform.position = Vector3.Lerp(transform.position, startPos, newpos);
            yield return null;
            newpos += Time.deltaTime;
        }


    }

    IEnumerator ShootAnimation()
    {
        // A target that has gone inactive ends the shot and restarts the search.
        if (target != null && !target.gameObject.activeSelf)
        {
            StopShooting();
            yield break;
        }
        shootFX.SetActive(true);

        Vector3 direction = target.position - shootFX.transform.position;

        // The aim point scatters inside a sphere of radius 1.5 around the target, then moves one
        // unit along the shot direction and one unit up.
        Vector3 rTarget = target.position + Random.insideUnitSphere * 1.5f + direction.normalized + Vector3.up;

        int particleNum = 0;
        RaycastHit _hit;
        // The first surface hit picks the impact effect: Player or T34 give 113 or 103, Ground 112
        // or 104, Sand 117, Stonea 116. Any other tag, or no hit, leaves 0 and no effect.
        if (Physics.Linecast(shootFX.transform.position, rTarget, out _hit, myMask))
        {
            if (_hit.collider.tag == "Player" || _hit.collider.tag == "T34")
            {
                switch (myShellType)
                {
                    case shellTupe.bullet:
                        particleNum = 113;
                        break;
                    case shellTupe.smallShell:
                        particleNum = 103;
                        break;
                    case shellTupe.mediumSHell:
                        particleNum = 103;
                        break;
                    case shellTupe.bigShell:
                        particleNum = 103;
                        break;
                    case shellTupe.bomb:
                        particleNum = 103;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                if (_hit.collider.tag == "Ground")
                {
                    switch (myShellType)
                    {
                        case shellTupe.bullet:
                            particleNum = 112;
                            break;
                        case shellTupe.smallShell:
                            particleNum = 104;
                            break;
                        case shellTupe.mediumSHell:
                            particleNum = 104;
                            break;
                        case shellTupe.bigShell:
                            particleNum = 104;
                            break;
                        case shellTupe.bomb:
                            particleNum = 104;
                            break;
                        default:
                            break;
                    }
                }
                else if (_hit.collider.tag == "Sand")
                {
                    particleNum = 117;
                }
                else if (_hit.collider.tag == "Stonea")
                {
                    particleNum = 116;
                }
            }
        }

        // The wait is distance over the tracer speed of 200, so damage lands as the tracer
        // arrives; 80 units gives 0.4 s.
        float dist = Vector3.Distance(target.position, gun.transform.position);
        float tim = dist / 200;
        if (particleNum > 0)
        {
            StartCoroutine(MoveShell(_hit.point));
        }
        else
        {
            // Without an impact the tracer flies 2 units above the target, shifted right by -1 or
            // 0, since the int Random.Range excludes its upper bound.
            StartCoroutine(MoveShell(target.position + Vector3.up * 2 + Vector3.right * Random.Range(-1, 1)));
        }
        yield return new WaitForSeconds(tim);
        shootFX.SetActive(false);
        // Only 103 and 113 come from Player or T34 hits, so these alone deal damage. The T34 is
        // damaged through its own controller, and a true return ends shooting; a player hit is
        // found on the collider's root.
        if (particleNum == 103 || particleNum == 113)
        {
            if (_hit.collider.tag == "T34")
            {
                if (_hit.collider.transform.GetComponent<T34_Controller>().GetDmg(dmg, _hit.point, false, transform))
                {
                    StopShooting();
                    yield break;
                }
            }
            else
            {
                _hit.collider.transform.root.GetComponent<Player_Controller>().GetHit(dmg);
            }
        }
        if (particleNum > 0)
        {
            // The impact effect faces into the surface along the reversed hit normal.
            ShootHitObtacles(_hit.point, Quaternion.LookRotation(-_hit.normal), particleNum);
        }
    }
    /// <summary>
    /// Places a pooled effect; the effect's own pool handling is left to that object.
    /// </summary>
    void ShootHitObtacles(Vector3 _pos, Quaternion _angle, int _n)
    {
        GameObject _h = FastPoolManager.GetPool(_n).FastInstantiate();
        _h.transform.position = _pos;
        _h.transform.rotation = _angle;
    }
    /// <summary>
    /// Track-hit stop. It raises tankStay, the count of stopped tanks, which unlocks achievements
    /// at exactly 5 and 7. Entering repair keeps Update from driving.
    /// </summary>
    IEnumerator Repair(float _t, bool _right)
    {
        Player_Controller.init.tankStay++;

        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            if (!mySDC.achivementsBase[3])
            {
                if ((int)Player_Controller.init.tankStay == 5)
                {
                    GooglePlayManager.Instance.UnlockAchievement("achievement_stop_them");
                    mySDC.achivementsBase[3] = true;
                }
            }
            if (!mySDC.achivementsBase[9])
            {
                if ((int)Player_Controller.init.tankStay == 7)
                {
                    GooglePlayManager.Instance.UnlockAchievement("achievement_you_shall_not_pass");
                    mySDC.achivementsBase[9] = true;
                }
            }
        }

        SwitchState(TankState.repair);

        // The hull spins by speed * 20 degrees to the hit side; at speed 1.5 that is 30 degrees,
        // eased by LerpAngle while k rises 1.5 per second to 0.7.
        float a = transform.localEulerAngles.y;
        if (_right)
        {
            a += myAgent.speed * 20;
        }
        else
        {
            a -= myAgent.speed * 20;
        }
        myAgent.speed = 0;

        float k = 0;

        while (k < 0.7f)
        {
            Vector3 euM = transform.localEulerAngles;

            euM.y = Mathf.LerpAngle(euM.y, a, k);

            transform.localEulerAngles = euM;
            yield return null;
            k += Time.deltaTime * 1.5f;
        }

        // The path is saved and the agent swapped for the obstacle so others path around. The
        // spawner is flagged to recalculate paths after 0.2 s.
        myPath = myAgent.path;
        myAgent.enabled = false;
        myObtacle.enabled = true;

        yield return new WaitForSeconds(0.2f);
        Spawner_Controller.instant.recalculattePath = true;

        yield return new WaitForSeconds(_t);

        // The obstacle goes off 0.2 s before the agent returns, so the two are never active
        // together. The saved path comes back at a crawl of 0.1.
        myObtacle.enabled = false;
        yield return new WaitForSeconds(0.2f);

        myAgent.enabled = true;
        myAgent.path = myPath;
        myAgent.speed = 0.1f;

        Spawner_Controller.instant.recalculattePath = true;
        Player_Controller.init.tankStay--;

        SwitchState(TankState.move);
    }

    /// <summary>
    /// Burns for up to 40 ticks of 0.4 s, 16 s in all, with one GetDmgByFire per tick. The fire
    /// raises tankInFire, which unlocks achievements at exactly 2 and 3 burning tanks.
    /// </summary>
    IEnumerator TankInFire(Vector3 _pos)
    {
        if (inFire)
        {
            // The fire it replaces was stopped before its end: its effect and count go here.
            FastPoolManager.GetPool(111).FastDestroy(GetComponentInChildren<FireMark>().gameObject);
            Player_Controller.init.tankInFire--;
        }
        inFire = true;
        Player_Controller.init.tankInFire++;
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            if (!mySDC.achivementsBase[13])
            {
                if ((int)Player_Controller.init.tankInFire == 2)
                {
                    GooglePlayManager.Instance.UnlockAchievement("achievement_burnt");
                    mySDC.achivementsBase[13] = true;
                }
            }
            if (!mySDC.achivementsBase[14])
            {

                if ((int)Player_Controller.init.tankInFire == 3)
                {
                    GooglePlayManager.Instance.UnlockAchievement("achievement_pyromancer");
                    mySDC.achivementsBase[14] = true;
                }
            }
        }

        // The pooled fire effect is parented to the tank and placed at the hit point.
        GameObject fxFire = FastPoolManager.GetPool(111).FastInstantiate();
        fxFire.transform.localScale = Vector3.one;
        fxFire.transform.SetParent(transform);
        fxFire.transform.position = _pos;

        for (int i = 0; i < 40; i++)
        {
            yield return new WaitForSeconds(0.4f);
            // From i = 21 on, each tick has a 5% chance to put the fire out. The chance of burning
            // through all 19 such ticks is 0.95^19, about 0.38.
            if (i > 20)
            {
                bool b = Random.Range(0f, 1f) > 0.95f;
                if (b)
                {
                    inFire = false;
                    Debug.Log("Ogon' Potushen");
                    Player_Controller.init.tankInFire--;
                    FastPoolManager.GetPool(111).FastDestroy(fxFire);
                    yield break;
                }
            }
            GetDmgByFire();
        }
        // A kill on the last tick has already put the fire out and uncounted it.
        if (inFire)
        {
            inFire = false;
            Player_Controller.init.tankInFire--;
        }
        FastPoolManager.GetPool(111).FastDestroy(fxFire);
    }

    /// <summary>
    /// Lowers armor by the amount with a floor of 0, and shows the amount 3.5 units above the tank.
    /// </summary>
    public void BreakArmor(int _amount)
    {
        armor -= _amount;
        if (armor < 0)
        {
            armor = 0;
        }
        guiCon.ShowBreakArmorPanel(_amount, transform.position + Vector3.up * 3.5f);
    }

    /// <summary>
    /// Returns true only when this call kills the tank; a dead tank ignores hits and returns false.
    /// </summary>
    public bool GetDmg(int _dmg, Vector3 _hitPoint, bool hitTop)
    {
        if (death)
        {
            return false;
        }
        string msg = string.Empty;
        bool critical = false;
        if (toplivnibak != null)
        {
            // Int Random.Range(0, 10) gives 0..9, so > 7 passes on 8 or 9, a 20% chance. A new
            // fire replaces any running one.
            if (Vector3.Distance(toplivnibak.position, _hitPoint) < toplivnibak.lossyScale.x)
            {
                if (Random.Range(0, 10) > 7)
                {
                    if (fireCor != null)
                    {
                        StopCoroutine(fireCor);
                    }
                    fireCor = StartCoroutine(TankInFire(_hitPoint));
                    msg = Localization.getLocalizedString("inFire");
                }
            }
        }

        if (boeucladka != null)
        {
            if (Vector3.Distance(boeucladka.position, _hitPoint) < boeucladka.lossyScale.x)
            {
                if (Random.Range(0, 10) > 7)
                {
                    // KillTankData runs here and sets death, so the call in the kill branch below
                    // returns early and the kill counts once.
                    KillTankData();
                    GameObject _go = FastPoolManager.GetPool(118).FastInstantiate();
                    if (top != null)
                    {
                        _go.transform.position = top.position;
                    }
                    else
                    {
                        _go.transform.position = transform.position + Vector3.up * 0.5f;
                    }
                    // hitBoeukladka counts ammo-rack kills in a row: every hit that misses the
                    // sphere or fails the roll resets it. It unlocks an achievement at exactly 2.
                    Player_Controller.init.hitBoeukladka++;
                    if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
                    {
                        if (!mySDC.achivementsBase[15])
                        {
                            if ((int)Player_Controller.init.hitBoeukladka == 2)
                            {
                                GooglePlayManager.Instance.UnlockAchievement("achievement_exploder");
                                mySDC.achivementsBase[15] = true;
                            }
                        }
                    }
                    // Setting damage to the remaining hp makes the hit lethal; a critical double
                    // only overshoots.
                    _dmg = hp;
                    critical = true;
                    msg = Localization.getLocalizedString("boeuk");
                }
                else
                {
                    Player_Controller.init.hitBoeukladka = 0;
                }
            }
            else
            {
                Player_Controller.init.hitBoeukladka = 0;
            }
        }
        // Random.value > 0.9 gives about a 10% chance of doubled damage, and an ammo kill is
        // always shown as critical.
        bool crDmg = Random.value > 0.9f;
        if (crDmg)
        {
            _dmg *= 2;
        }
        hp -= (int)_dmg;

        if (critical)
        {
            crDmg = true;
        }
        if (guiCon != null)
        {
            guiCon.AddDmg((int)_dmg);
            guiCon.ShowDmgPanel((int)_dmg, transform.position + Vector3.up * 3.5f, crDmg);
        }

        if (hp > 0)
        {
            if (myHPImg != null)
            {
                myHPImg.fillAmount = (float)hp / maxHP;
                myHPImg.gameObject.SetActive(true);
            }

            // A surviving tank has a 4-in-10 chance (6..9) to turn on the player when the player
            // is within shootDistance.
            if (Random.Range(0, 10) > 5)
            {
                if (Vector3.Distance(transform.position, Player_Controller.init.transform.position) < shootDistance)//40
                {
                    SwitchState(TankState.attack);
                }
            }
            return false;
        }
        else
        {
            // Putting the fire out here keeps tankInFire matched to the live fires.
            if (inFire)
            {
                GameObject _fi = GetComponentInChildren<FireMark>().gameObject;
                FastPoolManager.GetPool(111).FastDestroy(_fi);
                inFire = false;
                Player_Controller.init.tankInFire--;
            }
            KillTankData();
            if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
            {
                if (hitTop)
                {
                    if (!mySDC.achivementsBase[11])
                    {
                        // A kill from at least 250 units unlocks the sniper achievement, or the
                        // elite one when the hit was on top.
                        if (Vector3.Distance(transform.position, Player_Controller.init.transform.position) >= 250)
                        {
                            GooglePlayManager.Instance.UnlockAchievement("achievement_elite_sniper");
                            mySDC.achivementsBase[11] = true;
                        }
                    }
                }
                else
                {
                    if (!mySDC.achivementsBase[10])
                    {
                        if (Vector3.Distance(transform.position, Player_Controller.init.transform.position) >= 250)
                        {
                            GooglePlayManager.Instance.UnlockAchievement("achievement_sniper");
                            mySDC.achivementsBase[10] = true;
                        }
                    }
                }
            }
            StartCoroutine(AchivementCheck());
            if (guiCon == null)
            {
                guiCon = GUI_Controller.init;
            }
            guiCon.AddTankToDestr((int)Player_Controller.init.tankKilledOverAll);
            if (wordCon == null)
            {
                wordCon = WorldCanvas_Controller.Instance;
            }
            wordCon.RemoveTank(guiPosition);
            // The wreck from pool ID + 60 is mirrored on x half the time, for variety.
            GameObject _go = FastPoolManager.GetPool(ID + 60).FastInstantiate();
            GameObject _part = FastPoolManager.GetPool(104).FastInstantiate();
            _part.transform.position = transform.position;
            _go.transform.position = transform.position;
            _go.transform.rotation = bodyLOD0.rotation;
            if (Random.Range(0f, 1f) > 0.5f)
            {
                Vector3 _sc = _go.transform.localScale;
                _sc.x *= -1;
                _go.transform.localScale = _sc;
            }
            if (myHPImg != null)
            {
                FastPoolManager.GetPool(500).FastDestroy(myHPImg.gameObject);
            }

            if (!timeLevel)
            {
                Spawner_Controller.instant.RemoveTank(this);
                Spawner_Controller.instant.recalculattePath = true;
            }
            if (msg == string.Empty)
            {
                msg = Localization.getLocalizedString("destr");
            }
            if (myAgent != null)
            {
                myAgent.enabled = false;
            }
            // Standart tanks return to pool ID + tankLevel * 5, so ID 3 at level 2 goes to pool
            // 13; the other types go to pool ID + 40.
            if (myTankType == TankType.standart)
            {
                FastPoolManager.GetPool(ID + (tankLevel * 5)).FastDestroy(gameObject);
            }
            if (myTankType == TankType.motocycle)
            {
                FastPoolManager.GetPool(ID + 40).FastDestroy(gameObject);
            }
            if (myTankType == TankType.artillery)
            {
                FastPoolManager.GetPool(ID + 40).FastDestroy(gameObject);
            }
            guiCon.ShowMassage(msg);

            if (timeLevel)
            {
                if (GetComponent<DOTweenPath>() != null)
                {
                    GetComponent<DOTweenPath>().DOPause();
                }
            }
            // Stopping coroutines ends the movement, search and fire loops of this life.
            StopAllCoroutines();
            death = true;

            return true;
        }
    }

    /// <summary>
    /// Fire damage is maxHP / 100 in integer division, so maxHP 250 gives 2 and anything below 100
    /// gives 0. A 10% chance doubles it. The kill path mirrors GetDmg's without the explosion,
    /// mirroring, message or sniper checks.
    /// </summary>
    void GetDmgByFire()
    {
        bool crDmg = Random.value > 0.9f;
        int _dmg = (int)maxHP / 100;
        if (crDmg)
        {
            _dmg *= 2;
        }
        hp -= _dmg;
        guiCon.ShowDmgPanel(_dmg, transform.position + Vector3.up * 3.5f, crDmg);

        if (hp > 0)
        {
            myHPImg.fillAmount = (float)hp / maxHP;
            myHPImg.gameObject.SetActive(true);
        }
        else
        {
            if (inFire)
            {
                GameObject _fi = GetComponentInChildren<FireMark>().gameObject;
                FastPoolManager.GetPool(111).FastDestroy(_fi);
                inFire = false;
                Player_Controller.init.tankInFire--;
            }
            KillTankData();
            StartCoroutine(AchivementCheck());

            guiCon.AddTankToDestr((int)Player_Controller.init.tankKilledOverAll);
            if (wordCon != null)
            {
                wordCon.RemoveTank(guiPosition);
            }
            GameObject _go = FastPoolManager.GetPool(ID + 60).FastInstantiate();
            _go.transform.position = transform.position;
            _go.transform.rotation = bodyLOD0.rotation;
            FastPoolManager.GetPool(500).FastDestroy(myHPImg.gameObject);

            if (!timeLevel)
            {
                Spawner_Controller.instant.RemoveTank(this);
                Spawner_Controller.instant.recalculattePath = true;
            }
            myAgent.enabled = false;
            if (myTankType == TankType.standart)
            {
                FastPoolManager.GetPool(ID + (tankLevel * 5)).FastDestroy(gameObject);
            }
            if (myTankType == TankType.motocycle)
            {
                FastPoolManager.GetPool(ID + 40).FastDestroy(gameObject);
            }
            if (myTankType == TankType.artillery)
            {
                FastPoolManager.GetPool(ID + 40).FastDestroy(gameObject);
            }
            if (timeLevel)
            {
                GetComponent<DOTweenPath>().DOPause();
            }
            StopAllCoroutines();
        }
    }

    /// <summary>
    /// The death guard makes it run once per life. It counts the kill overall and by type, then
    /// advances matching quests in the five slots. Every non-null slot whose progress has reached
    /// its count reports completion, including ones not advanced here.
    /// </summary>
    void KillTankData()
    {
        if (death)
        {
            return;
        }
        death = true;
        Player_Controller.init.tankKilledOverAll++;
        Player_Controller.init.tankKilledByTypes[ID - 1]++;
        if (timeLevel)
        {
            TimeLevelController.init.UPdTanks();
        }
        for (int i = 0; i < 5; i++)
        {
            if (mySDC.myActiveQuests[i] != null)
            {
                switch (mySDC.myActiveQuests[i].myQType)
                {
                    case Quest.TypeQuest.killTanksAll:
                        mySDC.myActiveQuests[i].progress++;
                        break;
                    case Quest.TypeQuest.killTanksPerGame:
                        mySDC.myActiveQuests[i].progress++;
                        break;
                    case Quest.TypeQuest.killEliteTank:
                        if (tankLevel >= 1)
                        {
                            mySDC.myActiveQuests[i].progress++;
                        }
                        break;
                    case Quest.TypeQuest.killMoto:
                        if (ID == 1)
                        {
                            mySDC.myActiveQuests[i].progress++;
                        }
                        break;
                    case Quest.TypeQuest.killArtillery:
                        if (ID == 7)
                        {
                            mySDC.myActiveQuests[i].progress++;
                        }
                        break;

                }
                if (mySDC.myActiveQuests[i].progress >= mySDC.myActiveQuests[i].count)
                {
                    if (guiCon != null)
                    {
                        guiCon.CompliteQuest(mySDC.myActiveQuests[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each check needs the counter to equal its threshold exactly, so a count that skips past it
    /// unlocks nothing. The checks are spaced 0.1 s apart.
    /// </summary>
    IEnumerator AchivementCheck()
    {
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            if (!mySDC.achivementsBase[1])
            {
                if (Player_Controller.init.killRow == 7)
                {
                    GooglePlayManager.Instance.UnlockAchievement("achievement_successful_series");
                    mySDC.achivementsBase[1] = true;
                }
            }
            yield return new WaitForSeconds(.1f);
            if (!mySDC.achivementsBase[5])
            {
                if (Player_Controller.init.killRow == 12)
                {
                    GooglePlayManager.Instance.UnlockAchievement("achievement_very_successful_series");
                    mySDC.achivementsBase[5] = true;
                }
            }
            yield return new WaitForSeconds(.1f);
            if (!mySDC.achivementsBase[6])
            {
                if (Player_Controller.init.killRow == 15)
                {
                    GooglePlayManager.Instance.UnlockAchievement("achievement_super_successful_series");
                    mySDC.achivementsBase[6] = true;
                }
            }
            yield return new WaitForSeconds(.1f);
            if (!mySDC.achivementsBase[0])
            {
                if (Player_Controller.init.tankKilledOverAll == 20)
                {
                    GooglePlayManager.Instance.UnlockAchievement("achievement_defender");
                    mySDC.achivementsBase[0] = true;
                }
            }
            yield return new WaitForSeconds(.1f);
            if (!mySDC.achivementsBase[4])
            {
                if (Player_Controller.init.tankKilledOverAll == 50)
                {
                    GooglePlayManager.Instance.UnlockAchievement("achievement_hero");
                    mySDC.achivementsBase[4] = true;
                }
            }
            yield return new WaitForSeconds(.1f);
            if (!mySDC.achivementsBase[8])
            {
                if (Player_Controller.init.tankKilledOverAll == 200)
                {
                    GooglePlayManager.Instance.UnlockAchievement("achievement_the_great_hero");
                    mySDC.achivementsBase[8] = true;
                }
            }
        }
        yield return new WaitForSeconds(.1f);
    }

    public float TankMovingSpeed()
    {
        return myAgent.speed;
    }

    /// <summary>
    /// Tank-on-tank damage: a 5% chance doubles it, and it has no death guard. On a kill it counts
    /// killedByTanks instead of calling KillTankData, so no kill quests or achievements advance.
    /// </summary>
    public bool GetDmgByTank(int _dmg, Vector3 _hitPoint, Transform _t, bool hitTop)
    {
        bool crDmg = Random.value > 0.95f;
        if (crDmg)
        {
            _dmg *= 2;
        }
        hp -= _dmg;
        if (guiCon != null)
        {
            guiCon.AddDmg(_dmg);
            guiCon.ShowDmgPanel(_dmg, transform.position + Vector3.up * 3.5f, crDmg);
        }

        if (hp > 0)
        {
            myHPImg.fillAmount = (float)hp / maxHP;
            myHPImg.gameObject.SetActive(true);

            // A hit outside attack turns the tank on the attacker when it is within range, but the
            // attacker becomes the target only if it has no Tank_Controller.
            if (myTankState != TankState.attack)
            {
                if (Vector3.Distance(transform.position, _t.position) < shootDistance)//40
                {
                    SwitchState(TankState.attack);
                    if (!_t.GetComponent<Tank_Controller>())
                    {
                        target = _t;
                    }
                }
            }
            return false;
        }
        else
        {
            if (inFire)
            {
                GameObject _fi = GetComponentInChildren<FireMark>().gameObject;
                FastPoolManager.GetPool(111).FastDestroy(_fi);
                inFire = false;
                Player_Controller.init.tankInFire--;
            }
            Player_Controller.init.killedByTanks++;
            if (guiCon != null)
            {
                guiCon.AddTankToDestr((int)Player_Controller.init.tankKilledOverAll);
            }
            if (wordCon != null)
            {
                wordCon.RemoveTank(guiPosition);
            }

            GameObject _go = FastPoolManager.GetPool(ID + 60).FastInstantiate();
            GameObject _part = FastPoolManager.GetPool(104).FastInstantiate();
            _part.transform.position = transform.position;
            _go.transform.position = transform.position;
            _go.transform.rotation = bodyLOD0.rotation;
            if (Random.Range(0f, 1f) > 0.5f)
            {
                Vector3 _sc = _go.transform.localScale;
                _sc.x *= -1;
                _go.transform.localScale = _sc;
            }
            FastPoolManager.GetPool(500).FastDestroy(myHPImg.gameObject);

            if (!timeLevel)
            {
                Spawner_Controller.instant.RemoveTank(this);
                Spawner_Controller.instant.recalculattePath = true;
            }
            myAgent.enabled = false;

            if (myTankType == TankType.standart)
            {
                FastPoolManager.GetPool(ID + (tankLevel * 5)).FastDestroy(gameObject);
            }
            if (myTankType == TankType.motocycle)
            {
                FastPoolManager.GetPool(ID + 40).FastDestroy(gameObject);
            }
            if (myTankType == TankType.artillery)
            {
                FastPoolManager.GetPool(ID + 40).FastDestroy(gameObject);
            }
            StopAllCoroutines();
            return true;
        }
    }

    public bool AttackState()
    {
        if (myTankState == TankState.attack)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Removes the HP bar and returns the tank to pool ID without counting a kill or spawning a
    /// wreck.
    /// </summary>
    public void SilentDestroy()
    {
        if (wordCon != null)
        {
            wordCon.RemoveTank(guiPosition);
        }
        FastPoolManager.GetPool(500).FastDestroy(myHPImg.gameObject);

        FastPoolManager.GetPool(ID).FastDestroy(gameObject);
        StopAllCoroutines();
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so the state change after it still
    /// runs.
    /// </summary>
    public void DesableTank()
    {
        StopAllCoroutines();
        Destroy(gameObject);
        SwitchState(TankState.stay);
    }

    /// <summary>
    /// May fall back to move if SwitchState's line-of-sight cast fails.
    /// </summary>
    public void GetAggro()
    {
        SwitchState(TankState.attack);
    }
    /// <summary>
    /// Ignites at the fuel tank, replacing any running fire.
    /// </summary>
    public void HitBak()
    {
        if (fireCor != null)
        {
            StopCoroutine(fireCor);
        }
        fireCor = StartCoroutine(TankInFire(toplivnibak.position));
    }

    /// <summary>
    /// Deals the full maxHP, which is never below hp, so it kills a live tank; the zero hit point
    /// still goes through the sphere tests.
    /// </summary>
    public void DestroyTank()
    {
        GetDmg((int)maxHP, Vector3.zero, false);
    }
    /// <summary>
    /// Deals maxHP / 20 in integer division; maxHP 200 gives 10.
    /// </summary>
    public void HitTank()
    {
        GetDmg((int)maxHP / 20, Vector3.zero, false);
    }

    public void HitRightTrack()
    {
        // On time levels the tween path pauses and resumes 12 s later through ReturnToMoving, with
        // no quest progress.
        if (timeLevel)
        {
            GetComponent<DOTweenPath>().DOPause();
            Invoke("ReturnToMoving",12);
            return;
        }
        // Repair runs in myCor and fire in fireCor, so a track hit restarts only the repair.
        if (myCor != null)
        {
            StopCoroutine(myCor);
        }
        myCor = StartCoroutine(Repair(10, true));

        // Each of the five quest slots of type breakTracks gains one and reports completion once
        // it has reached its count.
        for (int i = 0; i < 5; i++)
        {
            if (mySDC.myActiveQuests[i] != null)
            {
                switch (mySDC.myActiveQuests[i].myQType)
                {
                    case Quest.TypeQuest.breakTracks:
                        mySDC.myActiveQuests[i].progress++;
                        if (mySDC.myActiveQuests[i].progress >= mySDC.myActiveQuests[i].count)
                        {
                            if (guiCon != null)
                            {
                                guiCon.CompliteQuest(mySDC.myActiveQuests[i]);
                            }
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Same as HitRightTrack, but the hull spins to the left during Repair.
    /// </summary>
    public void HitLeftTrack()
    {
        if (timeLevel)
        {
            GetComponent<DOTweenPath>().DOPause();
            Invoke("ReturnToMoving", 12);
            return;
        }
        if (myCor != null)
        {
            StopCoroutine(myCor);
        }
        myCor = StartCoroutine(Repair(10, false));

        for (int i = 0; i < 5; i++)
        {
            if (mySDC.myActiveQuests[i] != null)
            {
                switch (mySDC.myActiveQuests[i].myQType)
                {
                    case Quest.TypeQuest.breakTracks:
                        mySDC.myActiveQuests[i].progress++;
                        if (mySDC.myActiveQuests[i].progress >= mySDC.myActiveQuests[i].count)
                        {
                            if (guiCon != null)
                            {
                                guiCon.CompliteQuest(mySDC.myActiveQuests[i]);
                            }
                        }
                        break;
                }
            }
        }
    }
    
    /// <summary>
    /// Called by name through Invoke from the track hits, to resume the paused tween path.
    /// </summary>
    void ReturnToMoving()
    {
        GetComponent<DOTweenPath>().DOPlay();
    }
}
