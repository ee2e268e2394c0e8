using UnityEngine;
using DG.Tweening;

public class GOManager : MonoBehaviour
{
    public bool isPauseEnd;
    private float downTimes = 3;

    public GameUIManager matchUI;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void EndGo()
    {
        // Play resumes in the mode it was paused in and touch input is re-enabled before the overlay
        // hides itself.
        DataInst<GameManagerData>.Inst.SetGameMode(DataInst<GameManagerData>.Inst.lastGameState);
     DataInst<GameManagerData>.Inst.SetLeanTouchManagerEnable(true);
        
        gameObject.SetActive(false);
    }
    public void PlayDaoshu3()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.daoshu3, 1);
    }
    public void PlayDaoshu2()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.daoshu2, 10);
    }
    public void PlayDaoshu1()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.daoshu1, 1);
    }

    public void PlayGo()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.go, 10);
    }
}
