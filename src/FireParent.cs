/*
 * Times the player's main gun. Start shortens the interval with gun level, and Update calls
 * CreateBullet on the Fire selected by fireCount whenever the interval passes.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireParent : MonoBehaviour {
    public int fireCount;
    public AudioClip shootClip;
    [Header("创建子弹时间间隔")]
    public float createBulletTime = 0.2f;
    [Header("子弹速度")]
    public float bulletSpeed = 10;

    public Bullet bullet;
    private float times = 0;
    private int power = 5;
    
    public List<Fire> Fires;

    HeroCollider heroCollider;

    void Start () {
        var lv = PlayerPrefs.GetInt(MainUIManager.airPlaneID + UserInfo.UpgradeType.MAINGUN.ToString());
        // Level 10 gives 0.25 s between shots. From level 30 on, the clamp holds it at 0.15 s.
        createBulletTime = 0.3f - 0.005f * lv;
        if (createBulletTime <= 0.15f) {
            createBulletTime = 0.15f;
        }
    }
    // Update is called once per frame
    void Update () {

        // The timer only runs in PLAYING, BOSS and SCUSSECE, so time spent in other modes does not
        // build toward a shot.
        if(GameInst<GameManager>.GetInst().curGameMode != GameMode.PLAYING && GameInst<GameManager>.GetInst().curGameMode != GameMode.BOSS && GameInst<GameManager>.GetInst().curGameMode != GameMode.SCUSSECE) {
            return;
        }
        times += Time.deltaTime;
        if (times >= createBulletTime) {
            times = 0;
            Fires[fireCount].CreateBullet();
        }
    }


}
