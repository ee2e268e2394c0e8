using UnityEngine;
using UnityEngine.SceneManagement;

public class Balance : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Plays the click sound, then loads scene "02", discarding the current scene's state.
    /// </summary>
    public void ClickRetry()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1f);
        SceneManager.LoadScene("02");
    }
}
