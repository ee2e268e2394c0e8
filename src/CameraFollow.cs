using UnityEngine;

public class CameraFollow : MonoBehaviour {

    public Transform player;

    private Vector3 offset;
    

	// Use this for initialization
	void Start () {
        // The offset is taken once at start, so player must be assigned before then.
        offset = player.position - transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        // Closes a fraction of the gap each frame, about 0.083 at 60 fps; frames longer than 0.2 s
        // snap straight to the target.
        transform.position = Vector3.Lerp(transform.position,player.position - offset, Time.deltaTime * 5);
    }
}
