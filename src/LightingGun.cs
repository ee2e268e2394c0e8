/*
 * Each frame, points a LineRenderer beam beamLength units along z, on the side opposite the sign
 * of the object's x, scrolls its texture, tiles it once per 10 units and stretches colliderScale
 * on x to match.
 */
using UnityEngine;

public class LightingGun : MonoBehaviour
{
    public Transform colliderScale;
    public float beamLength;

    private LineRenderer lineRenderer;
	// Use this for initialization
	void Start ()
    {
        lineRenderer = GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // At x = 3 the sign is 1, so the end point is (0, 0, -beamLength).
        lineRenderer.SetPosition(1, new Vector3(0, 0, beamLength * -Mathf.Sign(transform.position.x)));
        lineRenderer.material.SetTextureOffset("_MainTex", new Vector2(Time.time * -5 * -Mathf.Sign(transform.position.x), 0));
        lineRenderer.material.SetTextureScale("_MainTex", new Vector2(beamLength / 10 * -Mathf.Sign(transform.position.x), 1));

        colliderScale.localScale = new Vector3(beamLength * -Mathf.Sign(transform.position.x), 1, 1);
    }
}
