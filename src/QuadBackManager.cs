using UnityEngine;

/// <summary>
/// Only exposes the QuadAni Animator. Start and Update do nothing.
/// </summary>
public class QuadBackManager : GameInst<QuadBackManager>
{
    public Animator QuadAni;

	// Use this for initialization
	void Start ()
    {
	
	}

	// Update is called once per frame
	void Update ()
    {
	
	}

}
