/*
 * Spawns turret enemy groups at random intervals while the game is in PLAYING mode. Start takes
 * the scene config from LoadingManager when one exists, and otherwise uses scene 1. From it, Start
 * reads the delay range from fortTime and loads each fortPrefab from Resources; with no prefabs,
 * the spawner destroys itself. Update adds up frame time, and when the drawn delay is reached it
 * spawns a random prefab from the pool, starts it and draws a new delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class FortBorn : MonoBehaviour
{
    private GameManager gameManager;
    public List<Transform> forts=new List<Transform>();
    private float CreateTime;
    private float times;
    private   float minTime;
    private   float maxTime;
    private SceneConfig sceneConfig;
    void Start()
    {
        gameManager = GameInst<GameManager>.GetInst();
        if (LoadingManager.GetInst() != null)
        {
            sceneConfig = LoadingManager.GetInst().sceneConfig;
        }
        else
            sceneConfig = GetConfig.GetInst().scenesConfig.GetIDCfg(1);
        minTime = sceneConfig.fortTime[0];
        maxTime = sceneConfig.fortTime[1];     
        CreateTime = Random.Range(minTime, maxTime);
        for (int i = 0; i < sceneConfig.fortPrefab.Count; i++)
        {
            forts.Add(Resources.Load<Transform>("EnemyGroup/fort/" + sceneConfig.fortPrefab[i]));
        }
        if (forts.Count==0)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (gameManager.curGameMode != GameMode.PLAYING)
            return;
        times += Time.deltaTime;
        if (times>= CreateTime)
        {
            CreateTime = Random.Range(minTime, maxTime);
            times = 0;
            // The int overload of Random.Range excludes its upper bound, so every index from 0 to
            // Count-1 can be chosen.
            Transform trans = UserInfo.myPoolManager.Spawn(forts[Random.Range(0, forts.Count)]);
            trans.GetComponent<EnemyBornRound>().SetStart();

        }

    }
}
