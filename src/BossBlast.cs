/*
 * Fires a burst of 21 blasts around this object when it starts: one at once and twenty after
 * random delays between 0 and 1 second. Each blast lands at a random offset within rangeX and
 * rangeY, gets a random X and Y scale from 1 to 3, and plays the blast sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossBlast : MonoBehaviour
{
    public GameObject blastPrefab;
    /// <summary>
    /// Each range is (min, max) for Random.Range. The default of (5, 5) places every blast exactly
    /// 5 units right of and 5 units above this object unless the Inspector changes it.
    /// </summary>
    public Vector2 rangeX = new Vector2(5f, 5f);
    public Vector2 rangeY = new Vector2(5f, 5f);

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(CreateBlast(0));
        for (int i = 0; i < 20; i++)
        {
           StartCoroutine(CreateBlast(Random.Range(0, 1f)));
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator CreateBlast(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        GameObject blast = Instantiate(blastPrefab);
        blast.transform.position = transform.position + new Vector3(Random.Range(rangeX.x, rangeX.y), Random.Range(rangeY.x, rangeY.y), 0);
        blast.transform.localScale = new Vector3(Random.Range(1f, 3f), Random.Range(1f, 3f), 1f);

        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.blast, 10);
    }
}
