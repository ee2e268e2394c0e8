/*
 * Plays game audio through two AudioSources on one object: one-shot effects use the required
 * AudioSource, and looping music uses a second source that the first instance adds in Awake.
 * Effect enums resolve either to inspector clips or to clips loaded by name from Resources/Sound,
 * and music enums map to Sound resource names. Both volumes come from PlayerPrefs through Volume,
 * which Start calls once, and the effect volume is multiplied into every PlaySound call.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 声音管理
/// </summary>

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour {

    public enum AudioClips
    {
        clickButton, slide, fail, success, buycar, score, daoshu3, daoshu2, daoshu1, go, startGame, hit, blast, shoot, getCoin, warning, upgrade ,getBlood,getUpgrade, clickLevel
        
    }
    public enum GroundAudioClips
    {
        zhujiemian, ground, win, lose
    }


    public AudioClip getBloodSound;
    public AudioClip getUpgradeSound;
    public AudioClip startSound;
    public AudioClip buttonSound;
    public AudioClip blastSound;
    public AudioClip getCoinSound;
    public AudioClip warningSound;

    public AudioSource audio;
    private AudioSource audioYinxiao;
    public AudioSource backGroundAudioSource;

    public AudioClip audioClip;

    private AudioClips audioClips;
    private AudioClip groundClips;

    private Dictionary<string, AudioClip> Id2Clip = new Dictionary<string, AudioClip>();
	/// <summary>
	/// Set by the first SoundManager to wake. Later instances keep their own effect source but add
	/// no background source here.
	/// </summary>
	private static SoundManager inst;


    /// <summary>
    /// Holds the last clip SetAudioClip resolved and is reset to null at the start of each call.
    /// </summary>
    private AudioClip ac;

    private bool isPause;
    /// <summary>
    /// Stays 0 until Volume runs, so effects played before Start are silent.
    /// </summary>
    private float soundVolume;
    private float groundVolume;
    private float oldPauseSoundVolume;
    private float oldPauseBackGroundAudioSourceVolume;

    public static SoundManager GetInst()
    {
        return inst;
    }

    void Awake()
    {
        if (inst == null)
        {
            inst = this;
            // Only the singleton adds the extra looping source.
            backGroundAudioSource = SetBackGroundAudioSource();
        }
        // RequireComponent ensures an AudioSource exists for this lookup.
        audio = gameObject.GetComponent<AudioSource>();
    }        

	// Use this for initialization
	void Start () {
        Volume();
	}

	// Update is called once per frame
	void Update () {       
        
	}

    private AudioSource SetBackGroundAudioSource()
    {
        AudioSource audio = gameObject.AddComponent<AudioSource>();
        audio.loop = true;
        return audio;
    }
    public void PlayGroundMusic(GroundAudioClips groundClip)
    {
        string _audioClip = string.Empty;
        switch (groundClip)
        {
            case GroundAudioClips.zhujiemian:
                _audioClip = "ground01";               
                break;
            case GroundAudioClips.ground:
                _audioClip = "xiashuidao";              
                break;
            case GroundAudioClips.win:
                _audioClip = "chuanqi";               
                break;
            case GroundAudioClips.lose:
                _audioClip = "demo6";               
                break;            
        }
        // Loads Sound/ plus the name and plays an instantiated copy, replacing whatever was
        // looping before.
        AudioClip ac = Instantiate(Resources.Load("Sound/" + _audioClip)) as AudioClip;
        backGroundAudioSource.clip = ac;
        backGroundAudioSource.Play();
        
    }
    /// <summary>
    /// Plays a clip supplied directly and skips the name table.
    /// </summary>
    public void PlayGroundMusic(AudioClip ac)
    {      
        backGroundAudioSource.clip = ac;
        backGroundAudioSource.Play();
    }

    private AudioClip SetAudioClip(AudioClips audioclip)
    {
        string _audioClip = string.Empty;
        // Clearing the field first keeps a previous call's clip from being returned for a
        // name-based value.
        ac = null;
        switch (audioclip)
        {
        case AudioClips.clickButton:
            _audioClip = "Button13";
            break;
        case AudioClips.slide:
            _audioClip = "UI_SquarePanel_slide_off";
            break;
        case AudioClips.fail:
            _audioClip = "over";
            break;
        case AudioClips.success:
            _audioClip = "shengli";
            break;
        case AudioClips.buycar:
            _audioClip = "6528";
            break;
        case AudioClips.score:
            _audioClip = "sfx_passby_oncoming_car_01";
            break;
        case AudioClips.daoshu3:
            _audioClip = "sfx_countdown_3";
            break;
        case AudioClips.daoshu2:
            _audioClip = "3";
            break;
        case AudioClips.daoshu1:
            _audioClip = "go";
            break;
        case AudioClips.go:
            _audioClip = "sfx_countdown_go";
            break;
        case AudioClips.startGame:
            _audioClip = "4-Selection voiture MEDIUM";
            break;
        case AudioClips.hit:
            _audioClip = "atttact02";
            break;
        case AudioClips.upgrade:
            _audioClip = "upgrade";
            break;
        case AudioClips.clickLevel:
            _audioClip = "ClickLeve";
            break;
        case AudioClips.blast:
            ac = blastSound;
            break;
        case AudioClips.getCoin:
            ac = getCoinSound;
            break;
        case AudioClips.warning:
            ac = warningSound;
            break;
        case AudioClips.getBlood:
            ac = getBloodSound;
            break;
        case AudioClips.getUpgrade:
            ac = getUpgradeSound;
            break;
       
    }

    // Clips set from inspector fields skip the Resources load; startGame uses startSound instead
    // of its file name. A value with no case (shoot) has no file name, loads nothing and plays
    // no clip.
    if (ac == null)
        {
            if (audioclip == AudioClips.startGame)
            {
                ac = startSound;
            }
            else if (_audioClip != string.Empty)
            {
                ac = Instantiate(Resources.Load("Sound/" + _audioClip)) as AudioClip;
            }
        }
        
        return ac;
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="audioclips"> 音效key </param>
    /// <param name="volume"> 音效大小</param>
    public void PlaySound(AudioClips audioclips, float volume = 1)
    {
        // The final volume is the caller's value times the saved sound setting. Example: 0.5 with
        // a saved 0.8 plays at 0.4.
        audio.PlayOneShot(SetAudioClip(audioclips), volume * soundVolume);     
    }
    public void PlaySound(AudioClip ac, float volume = 1)
    {
        audio.PlayOneShot(ac, volume * soundVolume);
    }
    /// <summary>
    /// 设置声音大小
    /// </summary>
    public void Volume()
    {
        // PlayerPrefs.GetFloat returns 0 for a missing key, so sound and music are both muted
        // until the settings are saved.
        soundVolume = PlayerPrefs.GetFloat(UserInfo.SOUND);
        groundVolume = PlayerPrefs.GetFloat(UserInfo.MUSIC);

        if (backGroundAudioSource != null)
        {
            // Music is capped at half the saved level: a saved 1 gives 0.5.
            backGroundAudioSource.volume = 0.5f * groundVolume;
            oldPauseBackGroundAudioSourceVolume = backGroundAudioSource.volume;
        }

        oldPauseSoundVolume = soundVolume;

        // A zero or negative sound setting also stops any clip on the effect source and resets its
        // pitch to 1.
        if (soundVolume <= 0 && audio != null)
        {           
            audio.clip = null;
            audio.Stop();
            audio.pitch = 1;
        }
    }


}
