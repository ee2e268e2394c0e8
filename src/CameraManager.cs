using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public Transform hero;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(hero != null)
        {
            // Follows the hero on X at one tenth of its offset, so a hero at x = 5 puts the camera
            // at 0.5. Y and Z stay fixed.
            transform.position = new Vector3(hero.position.x * 0.1f, transform.position.y, transform.position.z);
        }
    }
}
