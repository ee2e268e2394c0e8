using Lean.Touch;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Empty on purpose; it only gives the scene object a static Inst accessor.
/// </summary>
public class LeanTouchManager : GameInst<LeanTouchManager>
{

}
