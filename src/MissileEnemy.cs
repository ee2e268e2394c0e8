/*
 * Runs an enemy missile launcher in two timed phases. After delay seconds it shows the tip child,
 * plays the warning sound and arms the shot. Then, while the game is not paused, it waits another
 * 1.5 seconds, spawns the missile, returns itself to the pool and lowers the round's enemy count.
 * MissileInit resets every flag and timer so a pooled launcher can start over.
 */
using UnityEngine;

/// <summary>
/// 敌机导弹
/// </summary>
public class MissileEnemy : MonoBehaviour
{
    /// <summary>
    /// 发射提示与导弹的时间差
    /// </summary>
    public float delay;
    /// <summary>
    /// 发射提示
    /// </summary>
    public Transform tip;
    /// <summary>
    /// 导弹
    /// </summary>
    public Transform missile;

    public EnemyBornRound enemyBornRound;

    /// <summary>
    /// 导弹发射时，在屏幕上显示提示的时间
    /// </summary>
    public float showTimes;
    /// <summary>
    /// 显示提示
    /// </summary>
    public bool isShowTip;

    private float shootMissileTimes;
    /// <summary>
    /// 允许发射导弹
    /// </summary>
    public bool isMissileShoot;

    void Start ( )
    {
        // The tip is always the first child, replacing any value set in the inspector.
        tip = transform.GetChild (0);
    }


    void Update ( )
    {
        if ( !isShowTip )
        {
            // The warning timer also runs while the game is paused; only the launch phase checks
            // for PAUSE.
            showTimes += Time.deltaTime;

            if ( showTimes >= delay )
            {
                isShowTip = true;
                tip.gameObject.SetActive (true);

                isMissileShoot = true;

                SoundManager.GetInst ( ).PlaySound ( SoundManager.AudioClips.warning, 1f );

            }
        }


        if ( isMissileShoot && GameInst<GameManager>.Inst.curGameMode != GameMode.PAUSE )
        {
            shootMissileTimes += Time.deltaTime;

            if ( shootMissileTimes >= 1.5f )
            {
                ShootMissile ( );
                isMissileShoot = false;
                shootMissileTimes = 0;
            }
        }
       
    }

    /// <summary>
    /// 删除提示，重新初始化
    /// </summary>
    public void MissileInit ( )
    {
        isShowTip = false;
        showTimes = 0;
        tip.gameObject.SetActive (false);

        isMissileShoot = false;
        shootMissileTimes = 0;
    }

    void ShootMissile ( )
    {
        Transform missileTrans = UserInfo.myPoolManager.Spawn (missile);

        // Subtracting a negative y places the missile 15 units above the launcher: (0, 10) gives
        // (0, 25).
        missileTrans.position = transform.position - new Vector3 (0, -15f, 0);

        // A z rotation of 180 turns the missile to face downward.
        missileTrans.eulerAngles = new Vector3 (0, 0, 180);

        // The launcher leaves play once it fires. Its flags stay set until MissileInit runs on
        // reuse.
        UserInfo.myPoolManager.Despawn(transform);

        if (enemyBornRound.enemyLevelRound != null)
            enemyBornRound.enemyLevelRound.enemyCount--;
    }
}
