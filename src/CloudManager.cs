using UnityEngine;

public class Cloud : MonoBehaviour
{
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Falls at speed units per second. It spawns at y = 30 and is pooled below -30, so it
        // travels 60 units.
        transform.Translate(Vector3.down * Time.deltaTime * speed);

        if(transform.position.y <= -30f)
        {
            UserInfo.myPoolManager.Despawn(transform);
        }
    }
}

public class CloudManger : MonoBehaviour
{
    public Transform cloudPrefab;
    float times = 0f;
    float createCloudTime = 10f;

    // Start is called before the first frame update
    void Start()
    {
        // The int overload of Random.Range excludes the max, so the wait is a whole number from 20
        // to 49 seconds.
        createCloudTime = Random.Range(20, 50);
        CreateCloud();
    }

    // Update is called once per frame
    void Update()
    {
        times += Time.deltaTime;

        if(times >= createCloudTime)
        {
            times = 0;
            createCloudTime = Random.Range(20, 50);
            CreateCloud();
        }
    }

    void CreateCloud()
    {
        Transform cloud = UserInfo.myPoolManager.Spawn(cloudPrefab);
        // X is an integer from -10 to 9.
        cloud.position = new Vector3(Random.Range(-10, 10), 30f, 0f);
        // Speed is an integer from 1 to 14. At 14 a cloud crosses its 60 units in about 4.3 s; at
        // 1 it takes 60 s.
        cloud.GetComponent<Cloud>().speed = Random.Range(1, 15);
    }
}
