using UnityEngine;

/// <summary>
/// Has no behaviour; it attaches to an object only as a component.
/// </summary>
public class TopUI : MonoBehaviour
{
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
