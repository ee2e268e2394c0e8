/*
 * Groups muzzles into rounds that fire in turn. Init and Start count each round's muzzles into
 * everyCount and give every muzzle a reference back to this parent. Init also disables and
 * reinitialises every muzzle and, unless the enemy is a boss, copies enemy.bulletPower into every
 * bullet info. Each muzzle that finishes raises curRoundCount. When that reaches the current
 * round's size, the setter moves to the next round, wrapping to round 0, and enables all of its
 * muzzles.
 */
using UnityEngine;
using System.Collections.Generic;
public class MuzzleParent : MonoBehaviour
{
    /// <summary>
    /// 枪口
    /// </summary>
    [System.Serializable]
    public class Muzzles
    {
        public List<Muzzle>muzzles;
    } 
    
    /// <summary>
    /// Each outer entry is one round, listing the muzzles that fire together.
    /// </summary>
    public List<Muzzles> muzzlesRound;

    public Enemy enemy;

    /// <summary>
    /// 枪规定射击时间
    /// </summary>
    public int muzzleRoundCount;

    /// <summary>
    /// everyCount[k] is the muzzle count of round k. The curRoundCount setter reads it, so Init or
    /// Start must fill it first.
    /// </summary>
    private List<int> everyCount = new List<int>();

    /// <summary>
    /// allRoundCount is never reset, so it keeps growing each time Init or Start runs.
    /// </summary>
    private int allRoundCount, roundCount;

    public int _mCurRoundCount;
    /// <summary>
    /// 让规定时间内的枪射击的属性
    /// </summary>
    public int curRoundCount
    {
        get
        {
            return _mCurRoundCount;
        }
        set
        {
            _mCurRoundCount = value;

            // With everyCount [2, 3], the second finished muzzle moves play to round 1 and enables
            // its 3 muzzles; after those 3 finish it wraps to round 0. An empty round advances as
            // soon as the count is set to 0.
            if (_mCurRoundCount >= everyCount[muzzleRoundCount])
            {
                _mCurRoundCount = 0;
                muzzleRoundCount += 1;
              
                if (muzzleRoundCount >= muzzlesRound.Count)
                {
                    muzzleRoundCount = 0;
                }

                for (int i = 0; i < muzzlesRound[muzzleRoundCount].muzzles.Count; i++)
                {
                    muzzlesRound[muzzleRoundCount].muzzles[i].isShoot = true;
                }

            }
        }
    }
    /// <summary>
    /// 允许所有枪射击
    /// </summary>
    public void isShoot()
    {
        // Always starts round 0, whatever muzzleRoundCount holds.
        for (int i = 0; i < muzzlesRound[0].muzzles.Count; i++)
        {
            muzzlesRound[0].muzzles[i].isShoot = true;
        }
    }

    public void isNotShoot()
    {
        // Switches off the round that is firing now.
        for (int i = 0; i < muzzlesRound[muzzleRoundCount].muzzles.Count; i++)
        {
            muzzlesRound[muzzleRoundCount].muzzles[i].isShoot = false;
        }
    }

    /// <summary>
    /// 进入初始状态
    /// </summary>
    public void Init()
    {
        // The enemy is read from the grandparent when none was assigned.
        if (enemy == null)
        {
            enemy = transform.parent.parent.GetComponent<Enemy>();
        }
        everyCount = new List<int>();

        for (int k = 0; k < muzzlesRound.Count; k++)
        {
            roundCount = 0;
            for (int i = 0; i < muzzlesRound[k].muzzles.Count; i++)
            {
                roundCount += 1;
                muzzlesRound[k].muzzles[i].muzzleParent = this;

                allRoundCount++;
            }
            everyCount.Add(roundCount);
        }

        for (int j = 0; j < muzzlesRound.Count; j++)
        {
            for (int i = 0; i < muzzlesRound[j].muzzles.Count; i++)
            {
                // Every muzzle is disabled first, so nothing fires until isShoot or the round
                // setter enables it.
                muzzlesRound[j].muzzles[i].isShoot = false;

                muzzlesRound[j].muzzles[i].Init();

                if (enemy != null)
                {
                    // Boss muzzles keep the bullet power set on their own bullet infos.
                    if (enemy.curEnemyType != EnemyBorn.EnemyType.BOSS)
                    {
                        for (int m = 0; m < muzzlesRound[j].muzzles[i].muzzleInfos.Count; m++)
                        {
                            for (int n = 0; n < muzzlesRound[j].muzzles[i].muzzleInfos[m].enemeyFire.bulletInfos.Count; n++)
                            {
                                muzzlesRound[j].muzzles[i].muzzleInfos[m].enemeyFire.bulletInfos[n].bulletPower = enemy.bulletPower;
                            }
                        }
                    }
                }
            }
        }

        muzzleRoundCount = 0;
        // Goes through the setter, so if round 0 has no muzzles the parent moves to round 1 at
        // once and enables that round.
        curRoundCount = 0;

    }

    /// <summary>
    /// Recounts rounds like Init but leaves the muzzles' flags and round index as they are.
    /// </summary>
    void Start()
    {
        if (enemy == null)
        {
            enemy = transform.parent.parent.GetComponent<Enemy>();
        }
       
        everyCount = new List<int>();

        for (int k = 0; k < muzzlesRound.Count; k++)
        {
            roundCount = 0;
            for (int i = 0; i < muzzlesRound[k].muzzles.Count; i++)
            {
                roundCount += 1;
                muzzlesRound[k].muzzles[i].muzzleParent = this;

                allRoundCount++;
            }
            everyCount.Add(roundCount);
        }
    }

	void Update () 
    {
	
	}
}
