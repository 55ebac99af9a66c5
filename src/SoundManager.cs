using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    #region 单例
    static SoundManager _instance;
    public static SoundManager Instance
    {
        get { return _instance; }
    }
    void Awake()
    {
        SoundManager._instance = this;
    }
    #endregion

    [SerializeField]
    private AudioClip[] clips;
    [SerializeField]
    private AudioSource BgMusic;
    [SerializeField]
    private AudioMixer mixer;

    /// <summary>
    /// isPlay turns on the background music loop in Update.
    /// </summary>
    private bool isPlay = false;
    public AudioClip NewClicp  {
        get
        {
            // This picks a random clip other than the last one whenever more than one clip exists.
            // clipindex starts at 0, so with several clips the first pick avoids clip 0. With a
            // single clip it returns that clip every time.
            int i = UnityEngine.Random.Range(0, clips.Length);
            while (i==clipindex && clips.Length > 1)
            {
                i = UnityEngine.Random.Range(0, clips.Length);
            }
            clipindex = i;
            return clips[clipindex];
        }
    }
    public bool IsPlay { get { return isPlay; } set { isPlay = value; } }
    void Start()
    {
        // Current settings are applied after subscribing, so the mixer matches the save from the
        // start.
        GameSave.Instance.OnVoiceChange += VoiceCallBack;
        GameSave.Instance.OnMusicChange += MusicCallBack;
        VoiceCallBack(GameSave.Instance.GameVoice);
        MusicCallBack(GameSave.Instance.GameMusic);
    }

    private int clipindex = 0;
    public void Update()
    {
        if (isPlay&&BgMusic!=null)
        {
            // A new clip starts as soon as the current one ends, so music keeps playing for as
            // long as IsPlay is true.
            if (!BgMusic.isPlaying)
            {
                BgMusic.clip = NewClicp;
                BgMusic.Play();
            }
        }
    }

    public void Init()
    {
        VoiceCallBack(GameSave.Instance.GameVoice);
        MusicCallBack(GameSave.Instance.GameMusic);
    }

    private void MusicCallBack(bool isbool)
    {
        if (isbool)
        {
            // 0 dB is full level and -80 dB is silent; the mixer must expose a parameter with this
            // exact name.
            mixer.SetFloat("MusicVolume", 0);
        }
        else
        {
            mixer.SetFloat("MusicVolume", -80);
        }
    }

    private void VoiceCallBack(bool isbool)
    {
        if (isbool)
        {
            // This is the same 0 or -80 dB switch, applied to the sound effects parameter.
            mixer.SetFloat("SFXVolume",0);
        }
        else
        {
            mixer.SetFloat("SFXVolume",-80);
        }
    }

    public void Mute(bool isbool)
    {
        if (isbool)
        {
            // Muting the master level silences music and effects together, and their own settings
            // are left as they were.
            mixer.SetFloat("MasterVolume",-80);
        }
        else
        {
            mixer.SetFloat("MasterVolume",0);
        }
    }
}
