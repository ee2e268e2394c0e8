// Standard Assets waypoint replacement (small working replacement): a closed path of points.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class WaypointCircuit : MonoBehaviour
    {
        /// <summary>The points in order. When none are given, the children of this object in order.</summary>
        public Transform[] waypoints;

        /// <summary>The points' world positions now (so a moved or mirrored path is followed as it is).</summary>
        public Vector3[] Positions()
        {
            if (waypoints != null && waypoints.Length > 0)
            {
                var list = new System.Collections.Generic.List<Vector3>();
                foreach (var w in waypoints) if (w != null) list.Add(w.position);
                return list.ToArray();
            }
            var ps = new Vector3[transform.childCount];
            for (int i = 0; i < ps.Length; i++) ps[i] = transform.GetChild(i).position;
            return ps;
        }
    }
}
