using UnityEngine;

/// <summary>
/// On the main camera. While shake is above zero the camera shakes around its place, and shake
/// runs down with time.
/// </summary>
public class CameraShake : GameInst<CameraShake>
{
    public float shake;
    public float shakeAmount = 0.3f;
    public float decreaseFactor = 1.0f;
    Vector3 originalPos;

    void OnEnable()
    {
        originalPos = transform.localPosition;
    }

    void Update()
    {
        if (shake > 0)
        {
            transform.localPosition = originalPos + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * shakeAmount;
            shake -= Time.deltaTime * decreaseFactor;
        }
        else if (shake < 0 || transform.localPosition != originalPos)
        {
            shake = 0f;
            transform.localPosition = originalPos;
        }
    }
}
