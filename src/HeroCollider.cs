/*
 * Applies hits and pickups to the Hero on its grandparent object, deciding by the collider's
 * layer. Layer 16, layer 9 and enemy bullets on layer 8 do damage only while isAttackable is set,
 * and layers 9 and 8 also shake the camera and vibrate when isVibrate is on. Layer 11 upgrades the
 * gun, layer 12 heals and counts hearts, and staying on layer 14 drains health. All damage and
 * healing go through Hero.blood, whose setter caps health and opens the revive screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroCollider : MonoBehaviour
{
    public FireParent fireParent;
    private Transform sparkPrefab;

    private Hero hero;

    private GameUIManager gameUIManager;
    public List<GameObject> guns;
    public int gunLv;
    #region 单例
    private static HeroCollider inst;
    //对象访问器，类属性，也是单例实现要素
    public static HeroCollider GetInst()
    {
        return inst;
    }
    private void Awake()
    {
        inst = this;//将当前对象，存入对象仓库
    }
    #endregion
    public bool isVibrate = true;
    public bool isAttackable = true;
    // Use this for initialization
    void Start()
    {
        // The Hero is expected two levels up the hierarchy.
        hero = transform.parent.parent.GetComponent<Hero>();
        gameUIManager = GameInst<GameUIManager>.GetInst();
        sparkPrefab = Resources.Load<Transform>("Effects/Spark");
        // An unset or 0 preference means vibration is on.
        isVibrate = PlayerPrefs.GetInt(UserInfo.ISVIBRATE) == 0 ? true : false;
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == 16&&isAttackable)
        {
            // A layer 16 touch costs a full bar and returns, skipping the checks below.
            hero.blood -= hero.maxBlood *1f;
            return;
        }

        if (col.gameObject.layer == 9&&isAttackable)
        {
            if(isVibrate)
            {
                //手机震动
            Handheld.Vibrate();
            }
            CameraShake.GetInst().shake = 0.5f;
            // ARMY and FORT take 10%, MEDIUM 20%, BOSS and MISSILE 100%. With maxBlood 200
            // a small hit costs 20. Other types only shake.
            if (col.GetComponent<EnemyCollider>().enemy.curEnemyType == EnemyBorn.EnemyType.ARMY || col.GetComponent<EnemyCollider>().enemy.curEnemyType == EnemyBorn.EnemyType.FORT)
            {
                hero.blood -= hero.maxBlood * 0.1f;
            }
            else if (col.GetComponent<EnemyCollider>().enemy.curEnemyType == EnemyBorn.EnemyType.MEDIUM)
            {
                hero.blood -= hero.maxBlood * 0.2f;
            }
            else if (col.GetComponent<EnemyCollider>().enemy.curEnemyType == EnemyBorn.EnemyType.BOSS)
            {
                hero.blood -= hero.maxBlood * 1f;
            }
            else if (col.GetComponent<EnemyCollider>().enemy.curEnemyType == EnemyBorn.EnemyType.MISSILE)
            {
                hero.blood -= hero.maxBlood * 1f;
            }
        }

        // Every layer 8 collider needs a Bullet component, since it is fetched before isAttackable is
        // tested.
        if (col.gameObject.layer == 8 && !col.GetComponent<Bullet>().isMine&&isAttackable)
        {
            if (isVibrate)
            {
                //手机震动
                Handheld.Vibrate();
            }
            CameraShake.GetInst().shake = 0.5f;

            // Fort bullets scale with the scene: power 5 in scene ID 3 costs 15.
            if (!col.GetComponent<Bullet>().isFort)
            {
                hero.blood -= col.GetComponent<Bullet>().power;
            }
            else
            {
                hero.blood -= col.GetComponent<Bullet>().power * LoadingManager.GetInst().sceneConfig.ID;
            }

            // The spark appears only if the hero survived, turned 180° from the hero. The bullet
            // goes back to the pool either way.
            if (hero.blood > 0)
            {
                if (sparkPrefab != null)
                {
                    Transform go = UserInfo.myPoolManager.Spawn(sparkPrefab);
                    go.position = transform.position;
                    go.eulerAngles = transform.eulerAngles + new Vector3(0, 0, 180);
                }
            }
            UserInfo.myPoolManager.Despawn(col.transform);
        }

        // Upgrades ignore isAttackable. gunLv stops at guns.Count-1. The fire interval drops 0.01 per
        // pickup down to 0.1, so from 0.15 that takes five pickups.
        if (col.gameObject.layer == 11)
        {
            gunLv += 1;
            if (gunLv >= guns.Count)
            {
                gunLv = guns.Count-1;
            }
            // fireCount follows gunLv, so guns.Count also sets the top fire level.
            fireParent.fireCount = gunLv;
            fireParent.createBulletTime -= 0.01f;
            UserInfo.myPoolManager.Despawn(col.transform);
            if (fireParent.createBulletTime <= 0.1f)
            {
                fireParent.createBulletTime = 0.1f; 
            }
            gameUIManager.score += 10;
            SoundManager.GetInst().PlaySound(SoundManager.AudioClips.getUpgrade,5);
        }


        if (col.gameObject.layer == 12)
        {
            // Heals a quarter of maxBlood, capped by the setter, and counts hearts both in total
            // and per day.
            hero.blood += hero.maxBlood *0.25f;
            UserInfo.myPoolManager.Despawn(col.transform);
            PlayerPrefs.SetInt(UserInfo.HAVEHEART, PlayerPrefs.GetInt(UserInfo.HAVEHEART, 0) + 1);
            // A date that was never saved parses as MinValue, so the first heart starts a new day:
            // the date is stored and the day count is set to 1.
            DateTime dateTime = System.DateTime.Parse(PlayerPrefs.GetString(UserInfo.HAVEHEARTDATE, DateTime.MinValue.ToString()));
            if (UserInfo.IsOneDay(dateTime, System.DateTime.Today))
            {
                PlayerPrefs.SetInt(UserInfo.DAYHAVEHEART, PlayerPrefs.GetInt(UserInfo.DAYHAVEHEART, 0) + 1);
            }
            else
            {
                PlayerPrefs.SetString(UserInfo.HAVEHEARTDATE, System.DateTime.Today.ToString());
                PlayerPrefs.SetInt(UserInfo.DAYHAVEHEART, 1);
            }

            SoundManager.GetInst().PlaySound(SoundManager.AudioClips.getBlood, 5);
        }
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
        // Costs 1 point on every physics step while overlapping, and ignores isAttackable.
        if (collider.gameObject.layer == 14)
        {
            CameraShake.GetInst().shake = 0.5f;
            hero.blood -= 1;
        }
    }
}
