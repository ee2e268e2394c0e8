/*
 * Drifts a UI light 5 units per frame along a normalized direction, bouncing off the edges of the
 * screen's pixel area. Each bounce flips that axis and picks a new random speed for it, which
 * changes only the angle: speeds 0.3 and 0.4 normalize to 0.6 and 0.8, a step of 3 by 4.
 */
using UnityEngine;

public class GroundLight : MonoBehaviour
{
    private float speedX;
    private float speedY;
    private float speed=5f;
    private int dirX = 1;
    private int dirY = 1;

    // Use this for initialization
    void Start()
    {
        speedX = Random.Range(0.1f, 1f);
        speedY = Random.Range(0.1f, 1f);
        // The integer Random.Range excludes its top value, so each side is 100 to 199.
        GetComponent<RectTransform>().sizeDelta = new Vector2(Random.Range(100, 200), Random.Range(100, 200));
    }

    // Update is called once per frame
    void Update()
    {
        if(transform.position.x >= Screen.width)
        {
            dirX = -1;
            speedX = Random.Range(0.1f, 1f);
        }
        else if(transform.position.x <= 0)
        {
            dirX = 1;
            speedX = Random.Range(0.1f, 1f);
        }

        if(transform.position.y>=Screen.height)
        {
            dirY = -1;
            speedY = Random.Range(0.1f, 1f);
        }
        else if(transform.position.y<=0)
        {
            dirY = 1;
            speedY = Random.Range(0.1f, 1f);
        }
        transform.Translate(Vector3.Normalize(new Vector3(speedX * dirX, speedY * dirY, 0)) * speed);
    }

}
