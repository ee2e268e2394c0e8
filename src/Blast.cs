using UnityEngine;

public class Blast : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Despawn is for pooled copies. DestroyBalstObj is for copies made with Instantiate.
    /// </summary>
    public void DestroyBalst()
    {
        UserInfo.myPoolManager.Despawn(transform);
    }

    public void DestroyBalstObj()
    {
        Destroy(gameObject);
    }

}
