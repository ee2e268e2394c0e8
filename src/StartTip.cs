/*
 * Shows the current level as two digit sprites at start, or hides the digits and the mission image
 * when the IsFinityWar flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartTip : MonoBehaviour {

    public Image oneImage;
    public Image tenImage;
    public Image missionImage;

    void Start () {
        if (DataInst<GameManagerData>.Inst.IsFinityWar) {
            oneImage.gameObject.SetActive(false);
            tenImage.gameObject.SetActive(false);
            missionImage.gameObject.SetActive(false);
        }
        else
        {
            // Falls back to level 1 when no LoadingManager exists.
            int currentLevel = 1;
            if (LoadingManager.GetInst() != null)
            {
                currentLevel = LoadingManager.GetInst().sceneConfig.ID;
            }

            // Example: level 27 gives 7 and 2, and above 99 only the last two digits show, so
            // numberSprites needs entries 0 to 9.
            int oneNum = currentLevel % 10;
            int tenNum = currentLevel / 10 % 10;
            oneImage.sprite = GameInst<GameUIManager>.GetInst().numberSprites[oneNum];
            tenImage.sprite = GameInst<GameUIManager>.GetInst().numberSprites[tenNum];
        }
    }
	
	void Update () {
		
	}
}
