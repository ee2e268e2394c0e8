/*
 * Drives a spawned coin: it arcs up and sideways, bounces off the side edges of the screen and
 * falls, until the hero comes within a magnet radius, after which it homes in on the hero. Start
 * reads that radius by reflection from the magnet upgrade level saved in PlayerPrefs for the
 * current airplane. Touching an object on layer 13 adds coins and score scaled by the combo count
 * and despawns the coin. Falling below the screen also despawns it and resets the combo. CoinInit
 * randomizes the launch and clears the magnet state.
 */
using UnityEngine;

/// <summary>
/// 金币
/// </summary>
public class Coin : MonoBehaviour
{

    /// <summary>
    /// Set in Start from the Hero instance; Update does nothing while it is null.
    /// </summary>
    public Transform heroTrans;

    public float offset;

    /// <summary>
    /// 生成时上升的速度
    /// </summary>
    public float jumpPower = 1;

    public float coinSpeed = 25;

    /// <summary>
    /// World-space radius at which homing starts; a power of 20 gives 2 units.
    /// </summary>
    private float magnetDis;

    private HeroCollider heroCollider;

    private GameUIManager gameUIManager;

    public bool isMagnet;

    // Use this for initialization
    void Start()
    {
        heroTrans = GameInst<Hero>.GetInst().transform;
        heroCollider = HeroCollider.GetInst();
        gameUIManager = GameInst<GameUIManager>.GetInst();

        //取不同磁铁等级的加成
        UpgradesConfig mConfig = (GetConfig.GetInst().GetType().GetField(UserInfo.UpgradeType.MAGNET.ToString() + "SUpgradesConfig").GetValue(GetConfig.GetInst())) as UpgradesConfig;
        // The level key is the stored airplane id followed by MAGNET, e.g. airplane 2 reads the
        // key 2MAGNET; this lookup uses 0 when no airplane is stored, while the power field below
        // uses 1.
        UpgradeConfig mUpgradeConfig = mConfig.GetLVCfg(PlayerPrefs.GetInt(PlayerPrefs.GetInt(UserInfo.AIRPLANE) + UserInfo.UpgradeType.MAGNET.ToString()));
        // Reads the field named power plus the airplane id, e.g. power1, so each airplane has its
        // own magnet power for each level.
        int power = (int)(mUpgradeConfig.GetType().GetField("power" + PlayerPrefs.GetInt(UserInfo.AIRPLANE, 1)).GetValue(mUpgradeConfig));
        magnetDis = power * 0.1f;
    }

    // Update is called once per frame
    void Update()
    {
        if (heroTrans == null)
        {
            return;
        }

        // Once set, isMagnet stays true until CoinInit, so the coin keeps homing even if the hero
        // moves away.
        if (isMagnet == false && Vector3.Distance(heroTrans.position, transform.position) < magnetDis)
        {
            isMagnet = true;
        }

        if (isMagnet)
        {

            // The homing speed grows by one unit per second every second, so a coin that starts at
            // 25 moves at 27 after two seconds.
            coinSpeed += Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, heroTrans.position,
            Time.deltaTime * coinSpeed);
        }
        else
        {
            //限制不要跑出屏幕
            if (transform.position.x < -UserInfo.screenX)
            {
                // At either edge x is clamped and offset is made to point inward, so the coin
                // bounces back; z becomes 0.
                transform.position = new Vector3(-UserInfo.screenX, transform.position.y);
                offset = Mathf.Abs(offset);
            }
            else if (transform.position.x > UserInfo.screenX)
            {
                transform.position = new Vector3(UserInfo.screenX, transform.position.y);
                offset = -Mathf.Abs(offset);
            }

            //水平上抛运动
            jumpPower -= Time.deltaTime;
            // jumpPower drops by one per second, so a launch of 0.75 rises for 0.75 s and then
            // falls, while offset eases toward 0.
            offset = Mathf.Lerp(offset, 0, Time.deltaTime);

            transform.Translate(new Vector3(offset * Time.deltaTime * 5,
            jumpPower * Time.deltaTime * 10, 0f));
        }

        // A coin that falls below the screen resets the combo energy and count before it is
        // despawned.
        if (transform.position.y < -UserInfo.screenY)
        {
            //如果超出屏幕就回收
            GameInst<GameUIManager>.GetInst().comboEnerge = 0;
            GameInst<GameUIManager>.GetInst().comboCount = 1;
            UserInfo.myPoolManager.Despawn(transform);
        }

    }

    public void CoinInit()
    {
        offset = UnityEngine.Random.Range(-2f, 2f);
        jumpPower = UnityEngine.Random.Range(0.5f, 1f);
        isMagnet = false;
        coinSpeed = 25;
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
        // Only objects on layer 13 collect the coin.
        if (collider.gameObject.layer == 13)
        {
            // The references are fetched again in case Start has not filled them yet.
            if (heroCollider == null)
            {
                heroCollider = HeroCollider.GetInst();
            }

            if (gameUIManager == null)
            {
                gameUIManager = GameInst<GameUIManager>.GetInst();
            }

            Debug.Log(gameUIManager.coinCount + "++" + gameUIManager.comboCount);
            // With a comboCount of 3, one pickup adds 3 coins, one combo energy and 30 points of
            // score.
            gameUIManager.coinCount += gameUIManager.comboCount;
            gameUIManager.comboEnerge++;
            gameUIManager.score += 10 * gameUIManager.comboCount;


            SoundManager.GetInst().PlaySound(SoundManager.AudioClips.getCoin, 5);

            UserInfo.myPoolManager.Despawn(transform);
        }
    }


}
