/*
 * Starts one round of spawn groups. SetStart gives each EnemyBorn the round delay and a
 * back-reference, runs the groups in list order, and passes IsFinityWarMedium only to the first
 * group before clearing it.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 一轮怪物的创建
/// </summary>
[System.Serializable]
public class EnemyBornRound : MonoBehaviour
{
    public bool IsFinityWarMedium = false;

    //当前轮的延迟时间
    public float detal;

    public EnemyLevelRound enemyLevelRound;

    public List<EnemyBorn> borns = new List<EnemyBorn>() { new EnemyBorn() };

    public void SetStart()
    {
        for (int i = 0; i < borns.Count; i++)
        {
            borns[i].initDelay = detal;
            borns[i].enemyBornRound = this;
           
            //当前轮怪物是否交换
            borns[i].IsFinityWarMedium = IsFinityWarMedium;
            borns[i].SetEnemyBorn();
            IsFinityWarMedium = false;
        }
    }
    void Update()
    {

    }
}
