/*
 * Drives an enemy's gun. Start lays out muzzle offsets for each bulletInfos entry and aims at the
 * Hero. While isShoot is set, Update steps through the entries as a repeating sequence of waves
 * and fires every muzzle of the current entry through Shoot. Shoot turns the entry's bulletType
 * into one or more bullet angles, and CreateBullet spawns each bullet from the pool at muzzleTrans
 * plus that muzzle's offset. The aim angle z and the phase detal are fields kept across frames,
 * waves and calls, and a component with isMuzzle set does nothing in Start or Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyFire : MonoBehaviour {
    //旋转控制炮筒
    public bool isRotate = false;
    // 是否是炮筒
    public bool isMuzzle = false;
    //枪口位置
    public Transform muzzleTrans;
    //玩家
    public Transform heroTrans;


    //发射
    [HideInInspector]
    public bool isShoot = false;
    //子弹配置
    public List<BulletInfo> bulletInfos;

    //计时器
    private float times = 0;
    //当前输出波次
    private int shootGroupIndex = 0;
    //本波输出次数
    private int shootIndex = 0;
    //发射至延迟次数
    private int shootDelayIndex = 0;
    //发射时间延迟
    public float shootTime = 0;

    //角度
    public float z = 0;

    /// <summary>
    /// One wave's settings, shown in the Inspector; Update plays the entries in list order and
    /// wraps back to the first.
    /// </summary>
    [System.Serializable]
    public class BulletInfo {
        [Header("子弹类型")]
        public Bullet.bulletType bulletType;
        [Header("子弹预制体")]
        public Bullet bullet;
        [Header("枪口数量")]
        public int firePosCount = 1;
        /// <summary>
        /// Filled by Start with one sideways offset per muzzle; CreateBullet reads it by muzzle
        /// index.
        /// </summary>
        [HideInInspector]
        public List<Vector3> firePoses = new List<Vector3>();
        [Header("枪口间距")]
        public float horizontalSpacing = 1;
        [Header("发射延迟")]
        public float shootDelay = 1;
        [Header("发射速度间距")]
        public float shootSpeed = 0.1f;
        [Header("每波次数")]
        public int count = 1;
        [Header("一次发射子弹数")]
        public int shootGroupCount = 1;
        [Header("每枪口发射子弹列")]
        public int fireBulletCount = 5;
        [Header("子弹速度")]
        public float bulletSpeed = 10;
        [Header("子弹伤害")]
        public int bulletPower = 10;
        [Header("增加角度")]
        public float addRotation = 10;
        [Header("最大范围")]
        public float maxRange = 10;



    }
    /// <summary>
    /// Set when the next wave is FOLLOWGROUP, so that wave's first shot re-aims z once and later
    /// shots in that wave keep that angle.
    /// </summary>
    public bool isFollowGroup = false;

    void Start () {
        if (isMuzzle)
            return;


        muzzleTrans = transform;
        //获取玩家Tran
        heroTrans = GameInst<Hero>.GetInst().transform;

        //遍历发射节点 生成左右坐标
        for (int j = 0; j < bulletInfos.Count; j++) {
            // Offsets are centred on the gun. Three muzzles at spacing 1 give center 1 and offsets
            // -1, 0, 1. Four give center 2, so i-center is -2..1, and the extra half spacing
            // shifts them to -1.5, -0.5, 0.5, 1.5.
            int center = bulletInfos[j].firePosCount / 2;
            bulletInfos[j].firePoses = new List<Vector3>();
            for (int i = 0; i < bulletInfos[j].firePosCount; i++) {
                Vector3 targetPos;
                if (bulletInfos[j].firePosCount % 2 == 0) {
                    targetPos = new Vector3(bulletInfos[j].horizontalSpacing * (i - center) + bulletInfos[j].horizontalSpacing / 2, 0, 0);
                }
                else {
                    targetPos = new Vector3(bulletInfos[j].horizontalSpacing * (i - center), 0, 0);
                }
                bulletInfos[j].firePoses.Add(targetPos);

            }
        }


        //初始化时间
        shootTime = 0;

        // Vector3.Angle is unsigned (0 to 180), so the side of the Hero picks the sign: a Hero
        // straight to the right gives 90 and z = -90, which turns the up axis clockwise toward it.
        if (heroTrans.position.x > transform.position.x) {
            z = -Vector3.Angle(Vector3.up, heroTrans.position - transform.position);
        }
        else {
            z = Vector3.Angle(Vector3.up, heroTrans.position - transform.position);
        }
    }
    // Update is called once per frame
    void Update () {
        if (isMuzzle)
            return;

        //检测是否发射
        if (isShoot) {
            //计时器递增
            times += Time.deltaTime;
            //计时器大于发射时间执行


            if (times >= shootTime) {
                //计时器归0
                times = 0;
               

                //如果是跟踪波次 更新子弹角度
                if (isFollowGroup) {
                    // Re-aims only at the start of a FOLLOWGROUP wave, then clears the flag.
                    if (heroTrans.position.x > transform.position.x) {
                        z = -Vector3.Angle(Vector3.up, heroTrans.position - transform.position);
                    }
                    else {
                        z = Vector3.Angle(Vector3.up, heroTrans.position - transform.position);
                    }
                    isFollowGroup = false;
                }

                


                //遍历同波次所有枪口 并发射 
                for (int i = 0; i < bulletInfos[shootGroupIndex].firePosCount; i++) {
                    Shoot(bulletInfos[shootGroupIndex],i, z);
                }


                //检测是否多重发射，每枪口发射一列
                shootDelayIndex++;
                // Shots inside one burst are shootSpeed apart. After shootGroupCount shots,
                // shootDelay is added and one burst is counted. With speed 0.1, delay 1, group
                // count 3 and count 2, shots come at 0, 0.1 and 0.2, then after 1.1 s three more,
                // then the next wave starts.
                shootTime = bulletInfos[shootGroupIndex].shootSpeed;
                if (shootDelayIndex >= bulletInfos[shootGroupIndex].shootGroupCount) {
                    shootDelayIndex = 0;
                    shootTime = bulletInfos[shootGroupIndex].shootSpeed + bulletInfos[shootGroupIndex].shootDelay;
                    shootIndex++;
                }
                //检测是否达到本波发射数
                if (shootIndex >= bulletInfos[shootGroupIndex].count) {
                    shootIndex = 0;
                    // Moving to the next wave resets the burst counter, and running past the last
                    // entry wraps to the first.
                    shootGroupIndex++;
                    //所有波次后重置回第一波
                    if (shootGroupIndex >= bulletInfos.Count) {
                        shootGroupIndex = 0;
                    }
                    // The first shot of the new wave waits its own speed plus delay.
                    shootTime = bulletInfos[shootGroupIndex].shootSpeed + bulletInfos[shootGroupIndex].shootDelay;

                    //如果下一波是跟踪波 标记更新位置
                    if (bulletInfos[shootGroupIndex].bulletType == Bullet.bulletType.FOLLOWGROUP) {
                        isFollowGroup = true;

                    }
                    
                }
            }
        }




        //枪口旋转指向玩家
        if (isRotate && heroTrans != null) {

            // z is a shared field. With isRotate set, it is rewritten every frame after shooting,
            // so FOLLOWGROUP shots use the current aim, not the one taken at wave start.
            z = 0;
            if (heroTrans.position.x > transform.position.x) {
                
                z = -Vector3.Angle(Vector3.up, heroTrans.position - transform.position);
            }
            else {
                z = Vector3.Angle(Vector3.up, heroTrans.position - transform.position);
            }

            // The gun's rotation is the bullet angle plus 90 degrees.
            transform.localRotation = Quaternion.Euler(0, 0, z + 90);
        }


    }

   
    //发射子弹
    public void Shoot(BulletInfo info,int index,float z = 0) {
        if (heroTrans == null) {
            return;
        }

       //默认波次发射
        if (info.bulletType == Bullet.bulletType.DOWN) {
            //生成子弹
            var bullet = CreateBullet(info, index);
            //角度指向屏幕下方
            bullet.eulerAngles = new Vector3(0, 0, 180);

        }
        //前向波次发射
        else if (info.bulletType == Bullet.bulletType.FORWARD) {
            //生成子弹
            var bullet = CreateBullet(info, index);
            //根据枪口角度增加子弹角度
            bullet.eulerAngles = transform.eulerAngles + new Vector3(0, 0, info.addRotation);


        }
        //玩家位置跟踪波次发射
        else if (info.bulletType == Bullet.bulletType.FOLLOW) {
            // FOLLOW ignores the passed angle and aims each call from muzzleTrans at the Hero,
            // using the same sign rule as Start.
            z = 0;
            //判断玩家位置角度
            if (heroTrans.position.x > muzzleTrans.position.x) {

                z = -Vector3.Angle(Vector3.up, heroTrans.position - muzzleTrans.position);
            }
            else {
                z = Vector3.Angle(Vector3.up, heroTrans.position - muzzleTrans.position);
            }
            //生成旋转子弹
            var bullet = CreateBullet(info, index);
            bullet.localRotation = Quaternion.Euler(0, 0, z);

        }

        //玩家位置跟踪波次发射(跟踪一波)
        else if (info.bulletType == Bullet.bulletType.FOLLOWGROUP) {
            //生成旋转子弹
            var bullet = CreateBullet(info, index);
            //读取传入的角度
            bullet.localRotation = Quaternion.Euler(0, 0, z);

        }
        //周围波次发射
        else if (info.bulletType == Bullet.bulletType.ZHOUWEI) {
            //根据枪口数量自动计算子弹间角度  实现均匀分布
            for (int j = 0; j < info.fireBulletCount; j++) {
                // Each call fires a full ring per muzzle, so a wave shot gives firePosCount ×
                // fireBulletCount bullets. With 4 bullets the angles are 0, 90, 180 and 270.
                var bullet = CreateBullet(info, index);

                bullet.eulerAngles = new Vector3(0, 0, 360 / info.fireBulletCount * j);
            }
            
        }
        //周围波次发射
        else if (info.bulletType == Bullet.bulletType.ZHOUWEILUOXUAN) {
            //根据枪口数量自动计算子弹间角度  实现均匀分布
            for (int j = 0; j < info.fireBulletCount; j++) {
                var bullet = CreateBullet(info, index);

                // The ring is turned by detal, which grows by addRotation on every call, including
                // once per muzzle. With 4 bullets and addRotation 10, the next ring is 10, 100,
                // 190 and 280.
                bullet.eulerAngles = new Vector3(0, 0, 360 / info.fireBulletCount * j + detal);
            }
            detal += info.addRotation;
        }

        //散弹波次发射
        else if (info.bulletType == Bullet.bulletType.SANDAN) {
            //传入角度并均分
            for (int j = 0; j < info.fireBulletCount; j++) {
                var bullet = CreateBullet(info, index);

                // A fan centred on straight down: 3 bullets with addRotation 10 give 170, 180 and
                // 190.
                bullet.eulerAngles = new Vector3(0, 0, info.addRotation * j + 180 - (info.addRotation * (info.fireBulletCount - 1) / 2f));
            }
        }

        //散射跟踪波次发射
        else if (info.bulletType == Bullet.bulletType.SANSHEFOLLOW) {
            z = 0;
            //判断玩家位置角度
            if (heroTrans.position.x > muzzleTrans.position.x) {

                z = -Vector3.Angle(Vector3.up, heroTrans.position - muzzleTrans.position);
            } else {
                z = Vector3.Angle(Vector3.up, heroTrans.position - muzzleTrans.position);
            }
            //传入角度并均分
            for (int j = 0; j < info.fireBulletCount; j++) {
                var bullet = CreateBullet(info, index);

                // The same fan centred on the Hero's angle instead of 180: 3 bullets, addRotation
                // 15 and z = -30 give -45, -30 and -15.
                bullet.eulerAngles = new Vector3(0, 0, info.addRotation * j -( info.addRotation * (info.fireBulletCount - 1) / 2f)+z);
            }
        }

        //左右摆动
        else if (info.bulletType == Bullet.bulletType.POSROUND) {
            // Mathf.Sin takes radians, so detal steps the sideways sweep by addRotation radians
            // per call, and x stays within ±maxRange.
            var x = Mathf.Sin(detal) * info.maxRange;

            var bullet = CreateBullet(info, index,x);
            bullet.eulerAngles = new Vector3(0, 0, 180);
            detal += info.addRotation;
        }


        //左右摆动 速度角度同时变换
        else if (info.bulletType == Bullet.bulletType.ROTROUND) {
            
            var offsetZ = Mathf.Sin(detal) * info.maxRange;

            var bullet = CreateBullet(info, index);
            // Here the sine swings the angle by up to maxRange degrees around 180 instead of
            // moving the spawn point. detal is shared with the other phase-based types and is
            // never reset.
            bullet.eulerAngles = new Vector3(0, 0, offsetZ + 180);
            detal += info.addRotation;

        }

        //Boos子弹
        else if (info.bulletType == Bullet.bulletType.BOSS) {

        }







    }


    //生成子弹
    public Transform CreateBullet(BulletInfo info ,int index ,float offsetX = 0) {

        // A missing prefab is loaded once and stored on the entry, so later calls reuse it.
        if (info.bullet == null) {

            info.bullet = Resources.Load<Bullet>("Bullets/img_bullet");
        }


        //对象池生成子弹
        var bullet = UserInfo.myPoolManager.Spawn(info.bullet.transform);
        //设置生成位置
        bullet.position = muzzleTrans.position + info.firePoses[index] + new Vector3(offsetX, 0, 0);
        //获取子弹类型
        bullet.GetComponent<Bullet>().curBulletType = info.bulletType;
        // Fire sets this flag to true for its bullets, so it tells the two sources apart.
        bullet.GetComponent<Bullet>().isMine = false;
        //设置子弹速度
        bullet.GetComponent<Bullet>().bulletSpeed = info.bulletSpeed;
        //设置子弹伤害
        if (LoadingManager.GetInst() != null) {
            // Damage scales with difficulty: bulletPower 10 at diffcultInt 2 gives 10 × 3 = 30.
            // Without a LoadingManager the base value is used.
            bullet.GetComponent<Bullet>().power = info.bulletPower * (LoadingManager.GetInst().diffcultInt + 1);
        }
        else {
            bullet.GetComponent<Bullet>().power = info.bulletPower;
        }
        
        return bullet;
    }



    //子弹偏移角
    float detal = 0;

}
