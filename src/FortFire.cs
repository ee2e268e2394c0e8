/*
 * Turns a turret to face the hero and takes damage from the player's bullets. Update turns the
 * unsigned angle to the hero into a signed z rotation plus a fixed offset. OnTriggerEnter2D lowers
 * blood, which lets the setter handle destruction, and returns the bullet to the pool.
 */
using DG.Tweening;
using UnityEngine;

public class FortFire : MonoBehaviour
{
  
    public int angle = 90;
    private float z;

    private Transform heroTrans;
    public GameObject blast;
    public float _mBlood;
    /// <summary>
    /// Taking blood to zero or below spawns the blast effect, plays the sound and destroys the
    /// turret once, so every damage path goes through this setter.
    /// </summary>
    public float blood
    {
        get { return _mBlood; }
        set
        {
            float lastBlood = _mBlood;
            _mBlood = value;
            if (_mBlood <= 0 && lastBlood > 0)
            {
                Transform t=UserInfo.myPoolManager.Spawn(blast.transform);
                t.position = transform.position;
                SoundManager.GetInst().PlaySound(SoundManager.AudioClips.blast, 10);
                t.GetComponent<Animator>().SetTrigger("Blast");
                Destroy(gameObject);
            }
        }
    }
    [HideInInspector]
    public Enemy enemy;

    private void Start()
    {
        heroTrans = GameInst<Hero>.GetInst().transform;
        // Replaces any blast object set in the Inspector with the Resources prefab.
        blast  =Resources.Load<GameObject>("Effects/blast_0");
    }

    void Update()
    {

        if (heroTrans == null)
            return;
        // Vector3.Angle is always between 0 and 180, so the side the hero is on gives the sign.
        // With the hero directly to the right, the angle is 90, so z = -90, and with angle 90 the
        // rotation is 0.
        if (heroTrans.position.x > transform.position.x)
        {
            z = -Vector3.Angle(Vector3.up, heroTrans.position - transform.position);
        }
        else
        {
       
               z = Vector3.Angle(Vector3.up, heroTrans.position - transform.position);
        }
        transform.rotation = Quaternion.Euler(0, 0, z + angle);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {

        // Damage comes only from layer-8 colliders whose Bullet is marked isMine, so every
        // collider on that layer is expected to carry a Bullet.
        if (col.gameObject.layer == 8 && col.GetComponent<Bullet>().isMine)
        {
            this.blood -= col.GetComponent<Bullet>().power;
            // Only a bullet that is still active is despawned back to the pool.
            if (col.gameObject.active)
            {
                UserInfo.myPoolManager.Despawn(col.transform);
            }
            
        }
    }
}
