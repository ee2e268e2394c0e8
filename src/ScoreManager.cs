/*
 * Fills a leaderboard panel from a Bmob backend table. Start fetches the BmobUnity component from
 * the LoadingManager object and opens the RANKING view. That view reads the player's own GameScore
 * row into the header texts, finding it by the object ID stored in PlayerPrefs. On first open it
 * also fetches the top fifty scores and builds one ScoreItem row for each. Both queries report
 * through callbacks, so the texts and rows are filled inside those callbacks, not by SetRanking's
 * own statements.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScoreManager : MonoBehaviour
{
    public enum RankingType
    {
        RANKING,
        ONLINRANKING,
        SPEEDMODE,
    }

    private RankingType rankingType;
    public cn.bmob.api.BmobUnity bmobUnity;
    public RectTransform scoreItemParent;


    public Text numberText;
    public Text nameText;
    public Text scoreText;
    public Text useTimeText;

    public ScrollRect scrollRect;
   
    void Start ()
    {
        bmobUnity = LoadingManager.GetInst().gameObject.GetComponent<cn.bmob.api.BmobUnity>();
        SetRanking(RankingType.RANKING);
        numberText.text = "-";
        // These lines run after SetRanking returns, so they override the -3800 position set there.
        // The "-" is a placeholder that the leaderboard callback replaces only if the player's own
        // row is among the results.
        scoreItemParent.anchoredPosition = new Vector2(scoreItemParent.anchoredPosition.x, -20000);
       
    }
	
	void Update ()
    {
	       
	}

    public void ClickBack()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1);
        Destroy(gameObject);
    }
        
    public void SetRanking(RankingType type)
    {
        rankingType = type;
        switch (rankingType)
        {
            case RankingType.RANKING:
                scoreItemParent.gameObject.SetActive(true);
                scrollRect.content = scoreItemParent;
                // With an empty stored object ID there is nothing to look up, so the name and
                // score texts are hidden.
                if (PlayerPrefs.GetString(UserInfo.OBJECTID) == string.Empty)
                {
                    nameText.gameObject.SetActive(false);
                    scoreText.gameObject.SetActive(false);
                }
                else
                {
                    bmobUnity.Get<GameScore>(GameScore.TABLENAME, PlayerPrefs.GetString(UserInfo.OBJECTID), (resp, exception) =>
                    {
                        if (exception != null)
                        {
                            print("查询失败, 失败原因为： " + exception.Message);
                            // 查询失败
                            return;
                        }
                        //此时查询成功，使用resp。
                        GameScore info = resp as GameScore;
                        nameText.text = info.playerName;
                        // Missing fields show "--", and useTime gets an "s" suffix, so 42 becomes
                        // "42s".
                        if(info.score == null)
                        {
                            scoreText.text = "--";
                        }
                        else
                        {
                            scoreText.text = info.score.Get().ToString();
                        }
                        
                        if(info.useTime == null)
                        {
                            useTimeText.text = "--";
                        }
                        else
                        {
                            useTimeText.text = info.useTime + "s";
                        }                      
                        print("获取的对象为： " + info.ToString());
                    });
                }
                // If rows already exist from an earlier call, the list is not rebuilt, and the
                // position reset below is skipped as well.
                if (scoreItemParent.childCount != 0)
                    return;
                // Highest score comes first, with at most 50 rows; rank numbers follow the order
                // in which the results arrive.
                cn.bmob.io.BmobQuery query = new cn.bmob.io.BmobQuery();
                //按照积分从高到低
                query.OrderByDescending("score");
                query.Limit(50);
                bmobUnity.Find<GameScore>(GameScore.TABLENAME, query, (resp, exception) =>
                {
                    if (exception != null)
                    {
                        print("查询失败, 失败原因为： " + exception.Message);
                        // A failed leaderboard query destroys the whole panel, not just the list.
                        Destroy(gameObject);
                        return;
                    }
                    //此时查询成功，使用resp.result来访问查询得到的对象集合
                    int number = 0;
                    List<GameScore> list = resp.results;
                    foreach (GameScore info in list)
                    {
                        number = number + 1;
                        GameObject go = Instantiate(Resources.Load("UI/ScoreItem")) as GameObject;
                        go.transform.SetParent(scoreItemParent, false);
                        // Child 0 takes the rank, 1 the name, 2 the score and 4 the time.
                        go.transform.GetChild(0).GetComponent<Text>().text = number.ToString() + ".";
                        // Marks the player's own rank in the header; for example, if their object
                        // ID matches the third result, numberText becomes "3.".
                        if (info.objectId == PlayerPrefs.GetString(UserInfo.OBJECTID))
                        {
                            numberText.text = number.ToString() + ".";
                        }
                        go.transform.GetChild(1).GetComponent<Text>().text = info.playerName;
                        go.transform.GetChild(2).GetComponent<Text>().text = info.score == null ? "--" : info.score.Get().ToString();
                        if (info.useTime == null)
                        {
                            go.transform.GetChild(4).GetComponent<Text>().text = "--";
                        }
                        else
                        {
                            go.transform.GetChild(4).GetComponent<Text>().text = info.useTime + "s";
                        }
                        
                    }
                });
                scoreItemParent.anchoredPosition = new Vector2(scoreItemParent.anchoredPosition.x, -3800);
                break;
            case RankingType.ONLINRANKING:
                break;
            case RankingType.SPEEDMODE:
                break;
        }

    }

    public void ClickRanking()
    {
        SetRanking(RankingType.RANKING);
    }

    public void ClickOnlineRanking()
    {
        SetRanking(RankingType.ONLINRANKING);
    }

    public void ClickSpeedRanking()
    {
        SetRanking(RankingType.SPEEDMODE);
    }
}
