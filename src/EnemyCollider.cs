/*
 * Handles an enemy's hit area. Each frame it can steer toward m_Target, tracks whether the enemy
 * has entered the screen, and removes the enemy once it leaves again or when the game is won with
 * isBoss set. Trigger contacts subtract damage from the parent Enemy's blood according to what hit
 * it. The Enemy is read from the parent in Start, so this component must sit on a child of an
 * Enemy.
 */
using UnityEngine;

public class EnemyCollider : MonoBehaviour
{

    private Transform sparkPrefab;

    public Transform attectedObjRed;

    public Transform attecteParent;
    public float pathSpeed;
    public Transform m_Target;
    public bool isMove;

    public Enemy enemy;


    // Use this for initialization

    void Start()
    {
        enemy = transform.parent.GetComponent<Enemy>();
    }

    // Update is called once per frame
    void Update()
    {

        if (isMove)
        {
            // Moves pathSpeed units per second and turns to face the target. The angle from up is
            // negative when the target is to the right, then offset by +90° for LEFT-born enemies
            // and -90° otherwise.
            transform.position = Vector3.MoveTowards(transform.position, m_Target.position, Time.deltaTime * pathSpeed);
            float angle = 0.0f;
            if (m_Target.position.x > transform.position.x)
            {
                angle = -Vector3.Angle(Vector3.up, m_Target.position - transform.position);
            }
            else
            {
                angle = Vector3.Angle(Vector3.up, m_Target.position - transform.position);
            }
            if (enemy.bornDir == EnemyBorn.BornDirect.LEFT)
            {
                transform.localRotation = Quaternion.Euler(0, 0, angle + 90f);
            }
            else
            {
                transform.localRotation = Quaternion.Euler(0, 0, angle - 90);
            }

        }

        // This margin of 3 is smaller than EnemyBorn's 4-unit spawn offset. New enemies therefore
        // begin outside this box and are destroyed only after entering it has set isIncamera.
        if (transform.position.x < -UserInfo.screenX - 3f || transform.position.x > UserInfo.screenX + 3f ||
            transform.position.y < -UserInfo.screenY - 3f ||transform.position.y > UserInfo.screenY + 3f)
        {
            // 当敌人出屏幕的时候
            if (enemy.isIncamera)
            {
                enemy.DestroyEnemy();
            }
        }
        else
        {
            if (!enemy.isIncamera)
            {
                enemy.isIncamera = true;
            }
            //游戏通关后 屏幕内的怪物自爆
            if (GameInst<GameManager>.GetInst() != null && GameInst<GameManager>.GetInst().curGameMode == GameMode.SCUSSECE
                &&GameInst<GameManager>.GetInst().isBoss)
            {
                Transform boom = UserInfo.myPoolManager.Spawn("blast_0");
                boom.position = transform.position;
                SoundManager.GetInst().PlaySound(SoundManager.AudioClips.blast, 1f);
                boom.GetComponent<Animator>().SetTrigger("Blast");
                enemy.DestroyEnemy();
            }
        }
    }


    void OnTriggerEnter2D(Collider2D col)
    {
        // 小怪和boss的响应子弹碰撞动画
        if (enemy != null && !enemy.isIncamera)
        {
            // Hits that arrive before the enemy has been on screen are ignored.
            return;
        }
        if (col.gameObject.layer == 8 && col.GetComponent<Bullet>().isMine)
        {
            Bullet bullet = col.GetComponent<Bullet>();

            // 英雄子弹发生碰撞
            if (enemy != null && bullet != null)
            {
                enemy.blood = enemy.blood - bullet.power;
            }
			// A spark appears only if the hit did not kill; its scale is random between 1.5 and
			// 2.5.
			if (enemy.blood > 0)
			{
                    Transform spark = UserInfo.myPoolManager.Spawn("Spark");
                    spark.position = col.transform.position;
                    spark.eulerAngles = transform.eulerAngles + new Vector3(0f, 0f, 180f);

                    float scale = Random.Range(1.5f, 2.5f);
                    spark.localScale = new Vector3(scale, scale, 1.0f);
            }
			if (attecteParent!=null)
			{
                // Hit markers start once blood is at or below 80% of maxBlood and are capped at 10
                // children under attecteParent.
                if (enemy.blood <= enemy.maxBlood * 0.8f)
				{
					if (attecteParent.GetChildCount()<10)
					{
                        Transform attected = UserInfo.myPoolManager.Spawn(attectedObjRed);
                        attected.SetParent(attecteParent);
                        attected.position = col.transform.position;
                    }
                }
            }
           
            if (col.gameObject.active)
            {
                UserInfo.myPoolManager.Despawn(col.transform);
            }
        }
        else if (col.gameObject.layer == 15)
        {
            enemy.blood = enemy.blood - col.GetComponent<Skill>().power;
        }
        else if (col.gameObject.layer == 13)
        {
            // Layer 13 contact removes a full maxBlood from ARMY and FORT and 10% from MEDIUM (30
            // of 300); other types are unaffected.
            if (enemy.curEnemyType == EnemyBorn.EnemyType.ARMY || enemy.curEnemyType==EnemyBorn.EnemyType.FORT)
            {
                enemy.blood = enemy.blood - enemy.maxBlood;
            }
            else if(enemy.curEnemyType == EnemyBorn.EnemyType.MEDIUM)
            {
                enemy.blood = enemy.blood - enemy.maxBlood * 0.1f;
            }
        }
    }

}
