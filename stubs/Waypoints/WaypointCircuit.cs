// Standard Assets waypoint replacement (small working replacement): a closed path of points.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class WaypointCircuit : MonoBehaviour
    {
        /// <summary>The points' world positions now (so a moved or mirrored path is followed as it is).</summary>
        public Vector3[] Positions()
        {
            var ps = new Vector3[transform.childCount];
            for (int i = 0; i < ps.Length; i++) ps[i] = transform.GetChild(i).position;
            return ps;
        }
    }
}
