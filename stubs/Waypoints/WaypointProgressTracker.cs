// Standard Assets waypoint replacement (small working replacement): moves a target along a circuit for a follower to chase.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>Sits on the follower. Each Update, while enabled, moves target along circuit's points
    /// (from the first, round and back to the first) at speed, but only while the follower is within
    /// lookAhead of it: the target waits at the start until the follower arrives, then keeps about
    /// lookAhead ahead, so the follower flies the path at its own pace.</summary>
    public class WaypointProgressTracker : MonoBehaviour
    {
        public WaypointCircuit circuit;
        public Transform target;
        public float speed = 30f;
        public float lookAhead = 2f;

        int next;
        bool placed;

        /// <summary>Back to the start: the next Update puts target on the first point.</summary>
        public void Reset()
        {
            next = 0;
            placed = false;
        }

        void Update()
        {
            if (circuit == null || target == null) return;
            Vector3[] pts = circuit.Positions();
            if (pts.Length == 0) return;
            if (!placed || next >= pts.Length)
            {
                target.position = pts[0];
                next = 1 % pts.Length;
                placed = true;
            }
            float budget = speed * Time.deltaTime;
            for (int guard = 0; budget > 0f && guard <= pts.Length
                 && Vector3.Distance(transform.position, target.position) < lookAhead; guard++)
            {
                float d = Vector3.Distance(target.position, pts[next]);
                float step = Mathf.Min(budget, d);
                target.position = Vector3.MoveTowards(target.position, pts[next], step);
                budget -= step;
                if (step >= d) next = (next + 1) % pts.Length;
            }
        }
    }
}
