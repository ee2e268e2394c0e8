/*
 * Holds the player's health and its UI. The blood setter caps health at maxBlood, fills the red
 * and yellow bars, switches the low-health Animator and asks for the revive screen at zero. Start
 * reads maxBlood from the upgrade configs by reflection, using the plane's saved level. HeroReLive
 * refills health and turns the collider off for a while. FindNearEnemy sorts the distances to the
 * enemys list so callers can look up the nearest one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using UnityEngine.Advertisements;

public class Hero : GameInst<Hero>
{
    #region 成员变量

    public float maxBlood = 100;
    public BoxCollider2D SelfCollider;
    public Fire fire;
    public Transform firePos;
    public float speed = 8f;

    private GameUIManager gameUIManager;

    public Transform redBloodTrans;
    
	public GameObject yellowBloodObj;
    private Image redBloodImage;
	private Image yellowBloodImage;
    public Animator animator;
	private float _mBlood;
    /// <summary>
    /// At or below 20% the Animator runs and the yellow bar hides. With maxBlood 200, a value of 40
    /// counts as low and 41 does not.
    /// </summary>
    public float blood
    {
        get
        {
            return _mBlood;
        }
        set
        {
            _mBlood = value;
            if(_mBlood >= maxBlood) {
                _mBlood = maxBlood;
            }
            if(_mBlood <= 0) {
                DataInst<UIManagerData>.Inst.ShowRelife(true);
            }else
            if(_mBlood / maxBlood <= 0.2f) {
                animator.enabled=true;
                 yellowBloodObj.SetActive(false);
            } else {
                animator.enabled=false;
                yellowBloodObj.SetActive(true);
            }
            
            redBloodImage.fillAmount = yellowBloodImage.fillAmount = _mBlood / maxBlood;
        }
    }
    #endregion
	void Awake()
	{
		// When no LoadingManager exists, the upgrade tables are fetched here so Start can read
		// them.
		if (LoadingManager.GetInst() == null) {
                   GetConfig.GetInst().GetMainGunUpgrade();
                   GetConfig.GetInst().GetLifeUpgrade();
                   GetConfig.GetInst().GetmagnetUpgrade();
               }
	}

    #region 方法

    // Use this for initialization
    void Start () {

		// These must be assigned before blood is set below, since its setter writes their fill.
		redBloodImage = redBloodTrans.GetComponent<Image> ();
		yellowBloodImage = yellowBloodObj.GetComponent<Image> ();
        screenX = UserInfo.screenX;
        screenY = UserInfo.screenY;
        // The field name is built from the upgrade type, so LIFE reads LIFESUpgradesConfig. The
        // level comes from the key made of the plane ID plus the type.
        UpgradesConfig bloodConfig =GetConfig.GetInst().GetType().GetField(UserInfo.UpgradeType.LIFE.ToString() + "SUpgradesConfig").GetValue(GetConfig.GetInst()) as UpgradesConfig;
                        UpgradeConfig lifeUpConfig = bloodConfig.GetLVCfg(PlayerPrefs.GetInt(MainUIManager.airPlaneID + UserInfo.UpgradeType.LIFE.ToString()));

		                    UpgradesConfig magnet = GetConfig.GetInst().GetType().GetField(UserInfo.UpgradeType.MAGNET.ToString() + "SUpgradesConfig").GetValue(GetConfig.GetInst()) as UpgradesConfig;
		                    UpgradeConfig magUpConfig = magnet.GetLVCfg(PlayerPrefs.GetInt(MainUIManager.airPlaneID + UserInfo.UpgradeType.MAGNET.ToString()));
		                // maxBlood is assigned before blood, so the setter caps against the new
		                // value. Plane 2 reads the field power2, which must hold an int for the
		                // unboxing to work.
		                blood = maxBlood = (int)lifeUpConfig.GetType().GetField("power" + PlayerPrefs.GetInt(UserInfo.AIRPLANE, 1)).GetValue(lifeUpConfig);
		
		gameUIManager = GameInst<GameUIManager>.GetInst();
    }
#endregion



    void Update()
    {
    }
    

   /// <summary>
   /// Refills health, then leaves the collider off until DelayAction's delay of 5 has passed, so
   /// the revived hero can't be hit at once.
   /// </summary>
   public void HeroReLive()
    {
        blood = maxBlood;
        
        GameInst<GameUIManager>.Inst.ClickRelifeSkill();
        DataInst<GameManagerData>.Inst.ReBackGame();
        GameInst<Hero>.Inst.SelfCollider.enabled = false;
        
        GameInst<GameManager>.Inst.DelayAction(()=> {
            GameInst<Hero>.Inst.SelfCollider.enabled = true;
        }, 5);
    }

    public void SetColliderActive(bool _active)
    {
        GameInst<Hero>.Inst.SelfCollider.enabled = _active;
    }

    public List<Transform> enemys = new List<Transform>();
    public List<float> distances = new List<float>();
    public Dictionary<float, Transform> enemyDic = new Dictionary<float, Transform>();

    /// <summary>
    /// Distances are sorted in ascending order. On a tie, enemyDic keeps the first enemy, but the
    /// distance is still added to the list. For example, distances 3, 1, 3 give {3: first, 1:
    /// second} and [1, 3, 3].
    /// </summary>
    public void FindNearEnemy()
    {
        enemyDic = new Dictionary<float, Transform>();
        distances = new List<float>();
        for (int i = 0; i < enemys.Count; i++)
        {
            float dis = Vector3.Distance(enemys[i].position, transform.position);
            if (!enemyDic.ContainsKey(dis))
            {
                enemyDic.Add(dis, enemys[i]);
            }
            distances.Add(dis);
        }

        distances.Sort();
    }

    float screenX = 6;
    float screenY = 12;
    Vector3 lastPosition = Vector3.zero;
    Vector3 offsetPos = Vector3.zero;

    bool isMouseDown;

    Vector3 newPos = Vector3.zero;

    static Action iu;
}
