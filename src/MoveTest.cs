/*
 * Bobs the object at one unit per second: it first rises for 2 s, then travels 4 s each way
 * between the i = -2 and i = 2 turning points.
 */
using UnityEngine;

public class MoveTest : MonoBehaviour
{
    private float i=0;
    private bool isMovingUp=true;
    void Start()
    {
        
    }
    
    void Update()
    {
        if (isMovingUp)
        {
            i += Time.deltaTime;
            transform.Translate(Vector3.up * Time.deltaTime);
        }
        else
        {
            i-= Time.deltaTime;
            transform.Translate(Vector3.down * Time.deltaTime);
        }
       
        if (i >= 2)
        {
            isMovingUp = false;
        }else if (i <= -2)
        {
            isMovingUp = true;
        }
    }
}
