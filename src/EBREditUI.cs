/*
 * Editor panel for one EBR entry of a level round. Start shows the entry's delay, sizes the panel
 * to the number of rounds, and creates one enemyRoundEdit row for each EnemyBornRound under its
 * first child. Each row receives the round, the level prefab and both indexes, so it can later
 * write a replacement into ebrs[ebrCount].enemyBornRound[groupCount].
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EBREditUI : MonoBehaviour
{

    public EnemyLevelRound.EBR ebr;

    public InputField delayInputField;

    public int ebrCount;

    public float detal;

    public GameObject roundObj;


    // Use this for initialization
    void Start()
    {
        delayInputField.text = ebr.detal.ToString();
        // Height is 200 units per round, so an entry with three rounds gives a 350 by 600 panel.
        GetComponent<RectTransform>().sizeDelta = new Vector2(350, 200 * ebr.enemyBornRound.Count);
        for (int i = 0; i < ebr.enemyBornRound.Count; i++)
        {
            GameObject obj = Instantiate(Resources.Load<GameObject>("enemyRoundEdit"));
            obj.transform.SetParent(transform.GetChild(0), false);
            obj.GetComponent<EnemyRoundEditUI>().enemyBornRound = ebr.enemyBornRound[i];
            obj.GetComponent<EnemyRoundEditUI>().roundObj = roundObj;
            obj.GetComponent<EnemyRoundEditUI>().groupCount = i;
            obj.GetComponent<EnemyRoundEditUI>().ebrCount = ebrCount;

        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetDelay(string mDelay)
    {
        // Empty or non-numeric text gives a delay of 0.
        float.TryParse(mDelay, out ebr.detal);
    }

}
