using UnityEngine;
using UnityStandardAssets.Utility;

/// <summary>
/// Sits on a path prefab: the circuit an enemy flies and the target that moves along it.
/// </summary>
public class WayManager : MonoBehaviour
{
    public WaypointCircuit circuit;
    public Transform target;
}
