/*
 * Does nothing until DestroyObj is called, which removes its whole GameObject.
 */
using UnityEngine;

public class StartAni : MonoBehaviour {

	void Start () {
		
	}

	void Update () {
		
	}

    public void DestroyObj()
    {
        Destroy(gameObject);
    }
}
