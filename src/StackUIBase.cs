using UnityEngine;

/// <summary>
/// Windows pushed onto the UI stack get OnIint called each time they are shown.
/// </summary>
public class StackUIBase : MonoBehaviour {
    public virtual void OnIint()
    {
        Debug.Log(string.Empty);
    }
}
