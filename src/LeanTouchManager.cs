using UnityEngine;

/// <summary>
/// Empty on purpose; it only gives the scene object a static Inst accessor.
/// </summary>
public class LeanTouchManager : GameInst<LeanTouchManager>
{

}
