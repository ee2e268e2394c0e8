using UnityEngine;

/// <summary>
/// Returns a pooled object to the pool once times counts down to zero.
/// </summary>
public class AutoSpawnDestroy : MonoBehaviour
{
    // Start is called before the first frame update

    public float times;
    public float endTime = 10f;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        times -= Time.deltaTime;
        if(times <= 0f)
        {
            // The timer is reset before despawning, so the next reuse from the pool starts a full
            // endTime countdown.
            times = endTime;
            UserInfo.myPoolManager.Despawn(transform);
        }
    }

    public void SetDestroy()
    {
        times = endTime;
        UserInfo.myPoolManager.Despawn(transform);
    }
}
