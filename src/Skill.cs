/*
 * Runs a one-off skill effect. SetSkill moves the object upward over three seconds and destroys it
 * at the end, while fifteen coroutines each spawn a randomly sized and rotated blast from the
 * shared pool near its path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Skill : MonoBehaviour {

    public List<Transform> blastPrefab;
    public int power = 10;

	void Start () {
        // Reads config by reflection. Example: with airplane 2, the level is read from the key
        // "2SKILL" and power from the field power2.
        UpgradesConfig type = GetConfig.GetInst().GetType().GetField(UserInfo.UpgradeType.SKILL.ToString()+"SUpgradesConfig").GetValue(GetConfig.GetInst()) as UpgradesConfig;
        UpgradeConfig cur_mainPlayerConfig = type.GetLVCfg(PlayerPrefs.GetInt(PlayerPrefs.GetInt(UserInfo.AIRPLANE,1) + UserInfo.UpgradeType.SKILL.ToString()));
        power = (int)cur_mainPlayerConfig.GetType().GetField("power" + PlayerPrefs.GetInt(UserInfo.AIRPLANE, 1)).GetValue(cur_mainPlayerConfig);
    }
	
	void Update () {
		
	}

    public void StartBlast()
    {
        Destroy(gameObject);
    }

    IEnumerator CreateMissile(float time)
    {
        yield return new WaitForSeconds(time);
        // The position is taken before the final half-second wait. x is an integer from -10 to 9,
        // and y lies up to 20 below the object.
        Vector3 pos = new Vector3(Random.Range(-10, 10), Random.Range(transform.position.y - 20, transform.position.y), 0);
        yield return new WaitForSeconds(0.5f);
        // Integer Random.Range excludes 2, so only the first two prefabs are used.
        Transform blast = UserInfo.myPoolManager.Spawn(blastPrefab[Random.Range(0, 2)]);
        blast.position = pos;
        blast.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
        float sc = Random.Range(3f, 12f);
        blast.localScale = new Vector3(sc, sc, 1);
     

    }

    public void SetSkill()
    {
        transform.position = new Vector3(0, -20, 0);
        transform.DOMove(new Vector3(0, 40, 0), 3).OnComplete(StartBlast);

        for(int i = 0; i < 15; i++)
        {
            StartCoroutine(CreateMissile(Random.Range(0.5f, 1.5f)));
        }
    }
}
