/*
 * Pickup that drifts down and homes on the hero once inside a radius set by the current airplane's
 * magnet upgrade level, which Start reads from the config through reflection.
 */
using UnityEngine;

public class UpgradObj : MonoBehaviour 
{
    public Transform heroTrans;
    private float magnetDis;

	void Start () 
    {
        heroTrans = GameInst<Hero>.GetInst().transform;
        UpgradesConfig upgradesConfig = GetConfig.GetInst().GetType().GetField(UserInfo.UpgradeType.MAGNET.ToString() + "SUpgradesConfig").GetValue(GetConfig.GetInst()) as UpgradesConfig;
        UpgradeConfig upgradeConfig = upgradesConfig.GetLVCfg(PlayerPrefs.GetInt(PlayerPrefs.GetInt(UserInfo.AIRPLANE) + UserInfo.UpgradeType.MAGNET.ToString()));
        int power = (int)(upgradeConfig.GetType().GetField("power" + PlayerPrefs.GetInt(UserInfo.AIRPLANE,1)).GetValue(upgradeConfig));
        // Power counts tenths of a world unit, so power 30 gives a pull radius of 3 units.
        magnetDis = power * 0.1f;
	}

    void Update()
    {
        if (heroTrans == null)
        {
            return;
        }
        if (Vector3.Distance(heroTrans.position, transform.position) < magnetDis)
        {
            // Inside the radius the pickup homes in at 30 units per second.
            transform.position = Vector3.MoveTowards(transform.position,heroTrans.position, Time.deltaTime * 30);
        }
        else
        {
            transform.Translate(Vector3.down * Time.deltaTime * 3);
        }
    }
}
