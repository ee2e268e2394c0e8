using UnityEngine;

/// <summary>
/// Windows pushed onto the UI stack get OnInit called each time they are shown.
/// </summary>
public class StackUIBase : MonoBehaviour {
    public virtual void OnInit()
    {
        Debug.Log(string.Empty);
    }
}
