/*
 * Plays the game's short sound effects from one object that persists across scenes. Each play
 * method alternates between two AudioSources, so a new clip starts on the other source and does
 * not cut off the one just started. playEffect also steps through a numbered series of clips whose
 * position is stored in UserData. Callers reach it through the static instance that Awake sets.
 */
using UnityEngine;

public class AudioManagerScript : MonoBehaviour
{
    public AudioSource m_AudioMgr1;
    public AudioSource m_AudioMgr2;
    /// <summary>
    /// Which source played last: 0 before any sound, then 1 and 2 in turn, with 3 wrapping back to
    /// 1.
    /// </summary>
    public int num = 0;

    public AudioManagerScript()
    {

    }
    /// <summary>
    /// The scene's AudioManager, set in Awake, so its AudioSource fields are the ones it was given.
    /// </summary>
    static AudioManagerScript instance;


    // Use this for initialization
    void Start()
    {
        m_AudioMgr2.volume=1.0f;
        m_AudioMgr1.volume=1.0f;
    }

    void Awake()
    {
        instance = this;
        // Kept across scene loads, so the static instance keeps pointing at a live object.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {


    }

    public static AudioManagerScript getInstance()
    {
        return instance;
    }


    /// <summary>
    /// Plays the next clip in the series: the stored number plus one, or 1 after effectSoundNumMax.
    /// With a max of 3 and a stored 3, it loads effectStr + "1" and stores 1; with a stored 1, it
    /// loads effectStr + "2".
    /// </summary>
    public void playEffect()
    {
        num++;
        if (num >= 3)
        {
            num = 1;
        }
        int number = UserData.getInstance().getCurrentEffectSoundNum();
        AudioClip clip;
        if (number == UserData.getInstance().effectSoundNumMax)
        {
            string str = UserData.getInstance().effectStr + 1;
            clip = Resources.Load(str) as AudioClip;
            UserData.getInstance().setEffectSoundNum(1);
        }
        else
        {
            number++;
            string str = UserData.getInstance().effectStr + number;
            clip = Resources.Load(str) as AudioClip;
            UserData.getInstance().setEffectSoundNum(number);

        }

        if (num == 1)
        {
            m_AudioMgr1.clip = clip;
            m_AudioMgr1.Play();
        }


        if (num == 2)
        {
            m_AudioMgr2.clip = clip;
            m_AudioMgr2.Play();
        }



    }


    public void playEffectError()
    {
        num++;
        if (num >= 3)
        {
            num = 1;
        }

        AudioClip clip;
        clip = Resources.Load("piano/error") as AudioClip;
        if (num == 1)
        {
            m_AudioMgr1.clip = clip;
            m_AudioMgr1.Play();
        }


        if (num == 2)
        {
            m_AudioMgr2.clip = clip;
            m_AudioMgr2.Play();
        }
    }

    public void playEffectCheer()
    {
        num++;
        if (num >= 3)
        {
            num = 1;
        }

        AudioClip clip;
        clip = Resources.Load("piano/cheer") as AudioClip;
        if (num == 1)
        {
            m_AudioMgr1.clip = clip;
            m_AudioMgr1.Play();
        }


        if (num == 2)
        {
            m_AudioMgr2.clip = clip;
            m_AudioMgr2.Play();
        }
    }
}
