/*
 * Moves pooled bullets along their local up axis each frame. TRACK bullets turn toward an enemy
 * every frame, and BOSS bullets are not moved here at all. Any bullet is returned to
 * UserInfo.myPoolManager once it leaves the screen bounds read in Start. TRACK bullets are also
 * returned on reaching their target, and enemy bullets when they touch layer 15. With isBack set,
 * the speed falls each frame, so a bullet slows down and then reverses.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    /// <summary>
    /// Only TRACK, ZHOUWEILUOXUAN and BOSS have their own branch in Update; every other value
    /// travels straight up along the local up axis.
    /// </summary>
    public enum bulletType
    {
        DOWN,
        FOLLOW,
        ZHOUWEI,
        ZHOUWEILUOXUAN,
        SANDAN,
        SANSHEFOLLOW,
        FOLLOWGROUP,
        POSROUND,
        ROTROUND,
        TRACK,
        FORWARD,
        BOSS,
    };

    public bool isMissile;  // 유도 미사일
    public bool isFort;     // 포탑 적군 총알
    public bool isBack;
    public Transform enemy; // 적군
    Transform hero;
    public bulletType curBulletType;
    public int power;       // 전투력

    /// <summary>
    /// Checked in OnTriggerEnter2D: only bullets with this set to false are despawned by layer 15.
    /// </summary>
    public bool isMine = true;  //자기 총알이면여
    public float bulletSpeed = 5.0f;

    float screenMaxY;
    float screenMaxX;
    public float backSpeed = 1.0f;

    void Start()
    {
        screenMaxY = UserInfo.screenY;
        screenMaxX = UserInfo.screenX;


        if (hero == null)
        {
            hero = GameInst<Hero>.GetInst().transform;
        }
    }

    void Update()
    {
        if (isBack)
        {
            // There is no floor on the speed. With bulletSpeed 5 and backSpeed 1, the speed
            // reaches 0 after 5 seconds and then turns negative, so the bullet moves backward.
            bulletSpeed -= Time.deltaTime * backSpeed;
        }
        

        if (curBulletType == bulletType.TRACK)
        {
            if (enemy != null && enemy.gameObject.active)
            {
                float angle = 0;

                // Vector3.Angle is unsigned, from 0 to 180, so the sign is chosen here: a positive
                // Z rotation turns up toward the left. For example, an enemy level with the bullet
                // on its right gives 90, which becomes -90 and points the bullet toward +x.
                if (enemy.position.x > transform.position.x)
                {
                    angle = -Vector3.Angle(Vector3.up, enemy.position - transform.position);
                }
                else
                {
                    angle = Vector3.Angle(Vector3.up, enemy.position - transform.position);
                }

                transform.localRotation = Quaternion.Euler(0, 0, angle);
            }

            // Still moves when the target is inactive or gone, keeping its last heading.
            transform.Translate(Vector3.up * Time.deltaTime * bulletSpeed);

            // The null test comes first, so enemy.position is never read on a null target. An
            // enemy that is inactive but not null is only left behind by going off-screen or by
            // coming within 0.3 units.
            if ((enemy == null) || (Vector3.Distance(transform.position, enemy.position) < 0.3f))
            {
                UserInfo.myPoolManager.Despawn(transform);
            }
        }
        else if (curBulletType == bulletType.ZHOUWEILUOXUAN)
        {
            transform.Translate(Vector3.up * Time.deltaTime * bulletSpeed);
        }
        else if(curBulletType == bulletType.BOSS)
        {
        }
        else
        {
            transform.Translate(Vector3.up * Time.deltaTime * bulletSpeed);
        }

        if (isMissile)
        {
            // Missiles get 20 units of margin above the top edge instead of 2, so they can travel
            // further upward before despawning.
            if ((transform.position.y >= screenMaxY + 20f) ||
            (transform.position.y <= -screenMaxY - 2) ||
            (transform.position.x >= screenMaxX + 2f) ||
            (transform.position.x <= -screenMaxX - 2))
            {
                UserInfo.myPoolManager.Despawn(transform);
            }
        }
        else
        {
            if ((transform.position.y >= screenMaxY + 2f) ||
            (transform.position.y <= -screenMaxY - 2) ||
            (transform.position.x >= screenMaxX + 2f) ||
            (transform.position.x <= -screenMaxX - 2))
            {
                // Unlike the missile branch, this branch despawns only while the object is still
                // active.
                if (transform.gameObject.active)
                    UserInfo.myPoolManager.Despawn(transform);
            }
        }


    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // BOSS bullets ignore every trigger contact.
        if (curBulletType == bulletType.BOSS)
        {

        }
        else
        {
            if (col.gameObject.layer == 15 && (!isMine))
            {
                UserInfo.myPoolManager.Despawn(transform);
            }
        }
    }

}
