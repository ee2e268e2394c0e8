/*
 * Fires the player's main gun. Start reads this aircraft's power value from the upgrade config by
 * reflection and picks a bullet prefab by gun level. CreateBullet spawns one bullet at each fire
 * point with a damage value scaled by the collider's gunLv.
 */
using UnityEngine;

public class Fire : MonoBehaviour {
    public AudioClip shootClip;
    [Header("创建子弹时间间隔")]
    public float createBulletTime = 0.2f;
    [Header("子弹速度")]
    public float bulletSpeed = 10;

    public Bullet bullet;
    private float times = 0;
    private int power = 5;
    public System.Collections.Generic.List<Transform> FirePoints;
    // Use this for initialization

    HeroCollider heroCollider;

    void Start () {
        // The field name is built at runtime: with AIRPLANE stored as 2, the level config is read
        // through its "power2" field.
        var cfg = GetConfig.GetInst().GetType().GetField(UserInfo.UpgradeType.MAINGUN.ToString() + "SUpgradesConfig").GetValue(GetConfig.GetInst()) as UpgradesConfig;
        var currentLvCfg = cfg.GetLVCfg(PlayerPrefs.GetInt(MainUIManager.airPlaneID + UserInfo.UpgradeType.MAINGUN.ToString()));
        power = (int)currentLvCfg.GetType().GetField("power" + PlayerPrefs.GetInt(UserInfo.AIRPLANE, 1)).GetValue(currentLvCfg);

        var lv = PlayerPrefs.GetInt(MainUIManager.airPlaneID + UserInfo.UpgradeType.MAINGUN.ToString());
        heroCollider = HeroCollider.GetInst();
        // A missing level key reads as 0. Levels 0–9 use prefab 01, 10–19 use 02, and 20 and up
        // use 03.
        if (lv < 10) {
            bullet = Resources.Load<Bullet>("Bullets/HeroBullet01");
        }
        else if (lv >= 10 && lv < 20) {
            bullet = Resources.Load<Bullet>("Bullets/HeroBullet02");
        }
        else if (lv >= 20) {
            bullet = Resources.Load<Bullet>("Bullets/HeroBullet03");
        }
    }
    // Update is called once per frame
    void Update () {
    }

    //生成子弹
    public void CreateBullet() {
        //遍历所有枪口生成子弹
        for (int i = 0; i < FirePoints.Count; i++) {
            var bullet = UserInfo.myPoolManager.Spawn(this.bullet.transform,FirePoints[i].position,transform.rotation);
            bullet.GetComponent<Bullet>().isMine = true;
            bullet.GetComponent<Bullet>().bulletSpeed = bulletSpeed;
            // With power 20 and gunLv 2, this is 20/3 + 4 = 10.67, truncated to 10. The next check
            // keeps it at least 1.
            bullet.GetComponent<Bullet>().power = (int)(power / (heroCollider.gunLv + 1f) + power * (0.1f * heroCollider.gunLv));
            if (bullet.GetComponent<Bullet>().power < 1) {
                bullet.GetComponent<Bullet>().power = 1;
            }
        }
        // The sound plays once per call, not once per bullet.
        if (SoundManager.GetInst() != null)
            SoundManager.GetInst().PlaySound(shootClip);
        
    }


}
