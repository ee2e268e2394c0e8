// Uni Bullet Hell replacement (small working replacement): the transform helpers UbhBullet calls.
using UnityEngine;

public static class UbhTransformExtensions
{
    public static void SetEulerAnglesY(this Transform t, float y) { Vector3 e = t.eulerAngles; t.eulerAngles = new Vector3(e.x, y, e.z); }
    public static void SetEulerAnglesZ(this Transform t, float z) { Vector3 e = t.eulerAngles; t.eulerAngles = new Vector3(e.x, e.y, z); }
    public static void AddEulerAnglesY(this Transform t, float y) { Vector3 e = t.eulerAngles; t.eulerAngles = new Vector3(e.x, e.y + y, e.z); }
    public static void AddEulerAnglesZ(this Transform t, float z) { Vector3 e = t.eulerAngles; t.eulerAngles = new Vector3(e.x, e.y, e.z + z); }
    public static void ResetPosition(this Transform t, bool isLocal = false) { if (isLocal) t.localPosition = Vector3.zero; else t.position = Vector3.zero; }
    public static void ResetRotation(this Transform t, bool isLocal = false) { if (isLocal) t.localRotation = Quaternion.identity; else t.rotation = Quaternion.identity; }
}
