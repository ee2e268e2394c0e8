/*
 * Fires the hero's secondary weapon. Start reads the SUBGUN upgrade level for the current aircraft
 * from PlayerPrefs and uses reflection to fetch the matching config and per-aircraft power. While
 * the game mode is PLAYING or BOSS, or no GameManager exists, Update fires every createMissileTime
 * seconds. Each time it asks Hero for nearby enemies and spawns two pooled tracking bullets from
 * the two launch children. Awake makes GetConfig load the upgrade tables when there is no
 * LoadingManager.
 */
using UnityEngine;
using System.Reflection;

public class Missile : MonoBehaviour
{
    public Bullet bullet;
    private Hero hero;
    /// <summary>
    /// Missiles fly at speed 40 and launch every 3 seconds.
    /// </summary>
    private float missilSpeed =40, createMissileTime = 3;
    private float times = 0;
    private int power;

	void Awake()
    {
        // With no LoadingManager, the main gun, life and magnet upgrade tables are loaded here.
        if (LoadingManager.GetInst() == null)
        {
            GetConfig.GetInst().GetMainGunUpgrade();
            GetConfig.GetInst().GetLifeUpgrade();
            GetConfig.GetInst().GetmagnetUpgrade();
        }
    }


    void Start()
    {
        hero = GameInst<Hero>.GetInst();
        // The field name is the enum name plus "SUpgradesConfig": SUBGUN gives
        // "SUBGUNSUpgradesConfig". A field with exactly that name must exist on GetConfig.
        UpgradesConfig upgradesConfig = GetConfig.GetInst().GetType().GetField(UserInfo.UpgradeType.SUBGUN.ToString() + "SUpgradesConfig").GetValue(GetConfig.GetInst()) as UpgradesConfig;
        // If no config is found, power stays 0.
        if (upgradesConfig != null)
        {
            // The level key is the aircraft id followed by "SUBGUN": aircraft 2 reads "2SUBGUN". A
            // missing key gives level 0.
            UpgradeConfig upgradeConfig = upgradesConfig.GetLVCfg(PlayerPrefs.GetInt(PlayerPrefs.GetInt(UserInfo.AIRPLANE, 1) + UserInfo.UpgradeType.SUBGUN.ToString(),0));
            // The power field is chosen per aircraft: aircraft 2 reads "power2" from the level
            // config. The value is unboxed to int.
            power = (int)upgradeConfig.GetType().GetField("power" + PlayerPrefs.GetInt(UserInfo.AIRPLANE, 1)).GetValue(upgradeConfig);
        }      
    }

	// Update is called once per frame
	void Update () 
    {
        // When there is no GameManager, this check lets the missiles keep firing.
        if (GameInst<GameManager>.GetInst() != null && GameInst<GameManager>.GetInst().curGameMode != GameMode.PLAYING && GameInst<GameManager>.GetInst().curGameMode != GameMode.BOSS)
        {
            return;
        }

        times += Time.deltaTime;
        // The timer is reset to zero instead of reduced, so time past the interval is dropped.
        if (times >= createMissileTime)
        {
           times = 0;

           // FindNearEnemy refreshes enemyDic and distances. Entries 0 and 1 of distances are then
           // used as keys into enemyDic.
           hero.FindNearEnemy();

           if (hero.enemyDic.Count >= 1)
           {
               Transform target;
               hero.enemyDic.TryGetValue(hero.distances[0], out target);

                float canShootAngle = 0;

                // Vector3.Angle is unsigned, from 0 to 180. It is negated for targets to the right
                // so the z rotation turns the bullet's up axis toward them: a target straight to
                // the right gives -90.
                if (target.position.x > transform.position.x)
                {
                    canShootAngle = -Vector3.Angle(Vector3.up, target.position - transform.position);
                }
                else
                {
                    canShootAngle = Vector3.Angle(Vector3.up, target.position - transform.position);
                }

               // Pooled bullets keep their old values, so every field that matters is set again
               // after Spawn.
               Transform missile1 = UserInfo.myPoolManager.Spawn(bullet.transform);

               // Child 0 and child 1 are the two launch points; the first missile leaves from
               // child 0.
               missile1.position = transform.GetChild(0).position;
               missile1.localRotation = Quaternion.Euler(0, 0, canShootAngle);
               missile1.GetComponent<Bullet>().bulletSpeed = missilSpeed;
               missile1.GetComponent<Bullet>().isMine = true;
               missile1.GetComponent<Bullet>().enemy = target;
                missile1.GetComponent<Bullet>().curBulletType = Bullet.bulletType.TRACK;
                missile1.GetComponent<Bullet>().power = power;

                // With two or more enemies, the second missile aims at the second entry. Otherwise
                // both missiles chase the same target, the second from child 1.
                if (hero.enemyDic.Count >= 2)
                {
                    hero.enemyDic.TryGetValue(hero.distances[1], out target);

                    canShootAngle = 0;
                    if (target.position.x > transform.position.x)
                    {
                        canShootAngle = -Vector3.Angle(Vector3.up, target.position - transform.position);
                    }
                    else
                    {
                        canShootAngle = Vector3.Angle(Vector3.up, target.position - transform.position);
                    }

                    Transform missile2 = UserInfo.myPoolManager.Spawn(bullet.transform);


                    missile2.position = transform.GetChild(1).position;
                    missile2.localRotation = Quaternion.Euler(0, 0, canShootAngle);
                    missile2.GetComponent<Bullet>().bulletSpeed = missilSpeed;
                    missile2.GetComponent<Bullet>().isMine = true;
                    missile2.GetComponent<Bullet>().enemy = target;
                    missile2.GetComponent<Bullet>().curBulletType = Bullet.bulletType.TRACK;
                    missile2.GetComponent<Bullet>().power = power;
                }
                else
                {
                    hero.enemyDic.TryGetValue(hero.distances[0], out target);

                    canShootAngle = 0;
                    if (target.position.x > transform.position.x)
                    {
                        canShootAngle = -Vector3.Angle(Vector3.up, target.position - transform.position);
                    }
                    else
                    {
                        canShootAngle = Vector3.Angle(Vector3.up, target.position - transform.position);
                    }

                    Transform missile2 = UserInfo.myPoolManager.Spawn(bullet.transform);


                    missile2.position = transform.GetChild(1).position;
                    missile2.localRotation = Quaternion.Euler(0, 0, canShootAngle);
                    missile2.GetComponent<Bullet>().bulletSpeed = missilSpeed;
                    missile2.GetComponent<Bullet>().isMine = true;
                    missile2.GetComponent<Bullet>().enemy = target;
                    missile2.GetComponent<Bullet>().curBulletType = Bullet.bulletType.TRACK;
                    missile2.GetComponent<Bullet>().power = power;
                }
           }
       }

	}

}
