// Uni Bullet Hell replacement (small working replacement): the move axis and the angle from one object to another.
using UnityEngine;

public static class UbhUtil
{
    /// <summary>X_AND_Y: side view, bullets fly along transform.up, heading = Z angle.
    /// X_AND_Z: top view, bullets fly along transform.forward, heading = minus the Y angle.</summary>
    public enum AXIS { X_AND_Y, X_AND_Z }

    /// <summary>The heading (degrees, -180..180) that points from's flying direction at to, in the
    /// same sense UbhBullet uses: 0 = +Y (or +Z), 90 = -X.</summary>
    public static float GetAngleFromTwoPosition(Transform from, Transform to, AXIS axis)
    {
        Vector3 d = to.position - from.position;
        return Mathf.Atan2(-d.x, axis == AXIS.X_AND_Z ? d.z : d.y) * Mathf.Rad2Deg;
    }
}
