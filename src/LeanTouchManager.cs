using UnityEngine;

/// <summary>
/// Steers the hero by touch: while the finger is held down, the hero moves by the finger's movement
/// since the last frame, turned into world units through the main camera.
/// </summary>
public class LeanTouchManager : GameInst<LeanTouchManager>
{
    private Vector3 lastFinger;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
            lastFinger = Input.mousePosition;
        if (Input.GetMouseButton(0))
        {
            Camera cam = Camera.main;
            transform.position += cam.ScreenToWorldPoint(Input.mousePosition) - cam.ScreenToWorldPoint(lastFinger);
            lastFinger = Input.mousePosition;
        }
    }
}
