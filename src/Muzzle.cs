/*
 * Fires an enemy gun muzzle's scripted bullet pattern through its EnemyFire children. Start and
 * Init both copy each muzzleInfos EnemyFire under this transform, hand it the hero and muzzle
 * transforms, and append centred fire offsets to every bullet info. While isShoot is set, Update
 * waits shootTime, then calls SetEnemyFire. SetEnemyFire fires one volley and steps through
 * volleys, repeats, bullet groups and muzzle entries. After the last entry it clears isShoot and
 * raises muzzleParent.curRoundCount, so the parent can start the next round.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 枪口
/// </summary>
public class Muzzle : MonoBehaviour
{
    /// <summary>
    /// 枪管父亲
    /// </summary>
    public MuzzleParent muzzleParent;
    /// <summary>
    /// 可以射击
    /// </summary>
    public bool isShoot;
    /// <summary>
    /// 进入战斗时间
    /// </summary>
    public float initDelay;
    /// <summary>
    /// 发射子弹配置
    /// </summary>
    [System.Serializable]
    public class MuzzleInfo
    {
        /// <summary>
        /// Added to the wait when the pattern moves to this entry. Entry 0's delay also counts
        /// toward the first shot.
        /// </summary>
        public float delay;
        public EnemyFire enemeyFire;
    }
    /// <summary>
    /// Must hold at least one entry with one bullet info, since index 0 is read directly.
    /// </summary>
    public List<MuzzleInfo> muzzleInfos = new List<MuzzleInfo>();
    /// <summary>
    /// 英雄
    /// </summary>
    private Transform heroTrans;
    /// <summary>
    /// 角度
    /// </summary>
    private float z;
    /// <summary>
    /// 发射间隔
    /// </summary>
    public float shootTime;
    /// <summary>
    /// 累计时间
    /// </summary>
    public float times;
    /// <summary>
    /// 发射组索引
    /// </summary>
    private int shootGroupIndex;
    /// <summary>
    /// 发射延迟索引
    /// </summary>
    private int shootDelayIndex;
    /// <summary>
    /// 射击索引
    /// </summary>
    private int shootIndex;
    /// <summary>
    /// 枪
    /// </summary>
    private int muzzleCount;
    /// <summary>
    /// 跟随目标
    /// </summary>
    private bool isFollowGroup = true;


    /// <summary>
    /// 每次进入游戏重新加载
    /// </summary>
    public void Init()
    {
        if (GameInst<Hero>.GetInst() != null)
        {
            heroTrans = GameInst<Hero>.GetInst().transform;
        }

        // First wait example: initDelay 1 plus shootDelay 0.5 plus delay 0.2 gives 1.7 seconds
        // before the first volley.
        shootTime = initDelay + muzzleInfos[0].enemeyFire.bulletInfos[0].shootDelay + muzzleInfos[0].delay;

        for (int k = 0; k < muzzleInfos.Count; k++)
        {
            // The first call replaces the reference with a child copy; later calls keep that copy.
            if (muzzleInfos[k].enemeyFire.transform.parent != transform)
                muzzleInfos[k].enemeyFire = Instantiate(muzzleInfos[k].enemeyFire, transform);
            muzzleInfos[k].enemeyFire.transform.position = transform.position;
            // heroTrans stays null when no Hero exists.
            muzzleInfos[k].enemeyFire.heroTrans = heroTrans;
            muzzleInfos[k].enemeyFire.muzzleTrans = transform;
            muzzleInfos[k].enemeyFire.isMuzzle = true;
        }

        for (int m = 0; m < muzzleInfos.Count; m++)
        {
            for (int i = 0; i < muzzleInfos[m].enemeyFire.bulletInfos.Count; i++)
            {
                // Offsets are centred on the muzzle. Three positions at spacing 2 give -2, 0 and
                // 2. Four give -3, -1, 1 and 3, because the half-spacing shift keeps even counts
                // symmetric.
                int index = muzzleInfos[m].enemeyFire.bulletInfos[i].firePosCount / 2;
                for (int j = 0; j < muzzleInfos[m].enemeyFire.bulletInfos[i].firePosCount; j++)
                {
                    Vector3 localPos;
                    if (muzzleInfos[m].enemeyFire.bulletInfos[i].firePosCount % 2 == 0)
                    {
                        localPos = new Vector3(muzzleInfos[m].enemeyFire.bulletInfos[i].horizontalSpacing * (j - index) + muzzleInfos[m].enemeyFire.bulletInfos[i].horizontalSpacing / 2, 0, 0);
                    }
                    else
                    {
                        localPos = new Vector3(muzzleInfos[m].enemeyFire.bulletInfos[i].horizontalSpacing * (j - index), 0, 0);
                    }

                    muzzleInfos[m].enemeyFire.bulletInfos[i].firePoses.Add(localPos);
                }
            }
        }



        // The timer restarts, so the first volley again waits the full initial shootTime.
        times = 0;
        // The pattern starts again from its first group, volley and muzzle.
        shootGroupIndex = shootDelayIndex = shootIndex = muzzleCount = 0;
        // The first volley after Init aims at the hero again.
        isFollowGroup = true;

    }


    /// <summary>
    /// Repeats Init's setup but does not reset the counters or the timer.
    /// </summary>
    void Start()
    {
        if (GameInst<Hero>.GetInst() != null)
        {
            heroTrans = GameInst<Hero>.GetInst().transform;
        }

        shootTime = initDelay + muzzleInfos[0].enemeyFire.bulletInfos[0].shootDelay + muzzleInfos[0].delay;

        for (int k = 0; k < muzzleInfos.Count; k++)
        {
            if (muzzleInfos[k].enemeyFire.transform.parent != transform)
                muzzleInfos[k].enemeyFire = Instantiate(muzzleInfos[k].enemeyFire, transform);
            muzzleInfos[k].enemeyFire.transform.position = transform.position;
            muzzleInfos[k].enemeyFire.heroTrans = heroTrans;
            muzzleInfos[k].enemeyFire.muzzleTrans = transform;
            muzzleInfos[k].enemeyFire.isMuzzle = true;
        }

        for (int m = 0; m < muzzleInfos.Count; m++)
        {
            for (int i = 0; i < muzzleInfos[m].enemeyFire.bulletInfos.Count; i++)
            {
                int index = muzzleInfos[m].enemeyFire.bulletInfos[i].firePosCount / 2;
                for (int j = 0; j < muzzleInfos[m].enemeyFire.bulletInfos[i].firePosCount; j++)
                {
                    Vector3 localPos;
                    if (muzzleInfos[m].enemeyFire.bulletInfos[i].firePosCount % 2 == 0)
                    {
                        localPos = new Vector3(muzzleInfos[m].enemeyFire.bulletInfos[i].horizontalSpacing * (j - index) + muzzleInfos[m].enemeyFire.bulletInfos[i].horizontalSpacing / 2, 0, 0);
                    }
                    else
                    {
                        localPos = new Vector3(muzzleInfos[m].enemeyFire.bulletInfos[i].horizontalSpacing * (j - index), 0, 0);
                    }

                    muzzleInfos[m].enemeyFire.bulletInfos[i].firePoses.Add(localPos);
                }
            }
        }



    }

	void Update () 
    {
        if (isShoot)
        {
            // Time accumulates only while this muzzle is allowed to shoot.
            times += Time.deltaTime;

            if (times >= shootTime)
            {
                times = 0;

                SetEnemyFire();
            }
        }
    }

    void SetEnemyFire()
    {
		// With no hero, nothing fires and shootTime is unchanged, so the next attempt comes a full
		// interval later.
		if (GameInst<Hero> .GetInst() == null) {
			return;
		}
        shootTime = 0;

        // The angle is taken only on a group's first volley. Later volleys reuse z until a
        // FOLLOWGROUP group sets the flag again.
        if (isFollowGroup)
        {
            if (heroTrans.position.x > transform.position.x)
            {
                // Same sign rule as the hero's missiles: a hero to the right gives a negative z so
                // bullets turn clockwise toward it.
                z = -Vector3.Angle(Vector3.up, heroTrans.position - transform.position);
            }
            else
            {
                z = Vector3.Angle(Vector3.up, heroTrans.position - transform.position);
            }

            if (heroTrans.position.x > transform.position.x)
            {
                z = -Vector3.Angle(Vector3.up, heroTrans.position - transform.position);
            }
            else
            {
                z = Vector3.Angle(Vector3.up, heroTrans.position - transform.position);
            }

            isFollowGroup = false;
        }

        // One bullet per fire position, all sharing the angle z.
        for (int i = 0; i < muzzleInfos[muzzleCount].enemeyFire.bulletInfos[shootGroupIndex].firePosCount; i++)
        {
            muzzleInfos[muzzleCount].enemeyFire.Shoot(muzzleInfos[muzzleCount].enemeyFire.bulletInfos[shootGroupIndex], i, z);
        }


        shootDelayIndex++;
        // Inside one repeat, the next volley comes shootSpeed seconds later.
        shootTime = muzzleInfos[muzzleCount].enemeyFire.bulletInfos[shootGroupIndex].shootSpeed;

        // After shootGroupCount volleys, the repeat ends and shootDelay is added to the wait. With
        // shootGroupCount 3, count 2, shootSpeed 0.1 and shootDelay 1, a group fires 6 volleys
        // with a 1.1-second pause in the middle.
        if (shootDelayIndex >= muzzleInfos[muzzleCount].enemeyFire.bulletInfos[shootGroupIndex].shootGroupCount)
        {
            shootDelayIndex = 0;
            shootTime = muzzleInfos[muzzleCount].enemeyFire.bulletInfos[shootGroupIndex].shootSpeed + muzzleInfos[muzzleCount].enemeyFire.bulletInfos[shootGroupIndex].shootDelay;
            shootIndex++;
        }

        if (shootIndex >= muzzleInfos[muzzleCount].enemeyFire.bulletInfos[shootGroupIndex].count)
        {
            shootIndex = 0;
            shootGroupIndex++;

            if (shootGroupIndex >= muzzleInfos[muzzleCount].enemeyFire.bulletInfos.Count)
            {

                shootGroupIndex = 0;
                muzzleCount++;

                // After the last entry, the muzzle stops and tells the parent. That setter may
                // turn isShoot back on if this muzzle's round comes next.
                if (muzzleCount >= muzzleInfos.Count)
                {
                    isShoot = false;
                    muzzleParent.curRoundCount++;
                    muzzleCount = 0;
                }

                // Adds the delay of the next entry, which is entry 0 after wrapping.
                shootTime += muzzleInfos[muzzleCount].delay; 
            }

            // A new group of type FOLLOWGROUP re-aims on its first volley.
            if (muzzleInfos[muzzleCount].enemeyFire.bulletInfos[shootGroupIndex].bulletType == Bullet.bulletType.FOLLOWGROUP)
            {
                isFollowGroup = true;
            }

        }
    }
}
