using UnityEngine;

public class BulletBase : MonoBehaviour
{
    public int BulletSpeed = 1;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Translate works in local space, so the bullet flies along its own up axis at BulletSpeed
        // units per second.
        transform.Translate(Vector3.up * Time.deltaTime * BulletSpeed);
	}
}
