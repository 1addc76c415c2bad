/*
 * Plays one of eight assigned clips through the static snd_ins, which Awake sets. Every public
 * Make method funnels into MakeSound, which reads the persisted "vol" setting and plays the clip
 * at this object's position only when that value is 0. Start halves the global listener volume,
 * which affects all audio.
 */
using UnityEngine;

public class SoundsHelper : MonoBehaviour
{
    public static SoundsHelper snd_ins;
    public AudioClip BeginLtr;
    public AudioClip ClckLtr;
    public AudioClip CrctSnd;
    public AudioClip WrngSnd;
    public AudioClip CoinsSnd;
    public AudioClip RemvSnd;
    public AudioClip RevlSnd;
    public AudioClip ppSnd;
    private int sndVol= 0;
    void Awake()
    {
        if (snd_ins != null)
        {
            Debug.LogError("Multiple instances of SoundEffectsHelper!");
        }
        // This overwrites even when another instance exists, so the last one to awake is the one
        // reachable via snd_ins.
        snd_ins = this;
    }
    void Start()
    {
        AudioListener.volume = 0.5f;
    }
    public void MakeBeginLtr()
    {
        MakeSound(BeginLtr);
    }
    public void MakeClckLtr()
    {
        MakeSound(ClckLtr);
    }
    public void MakeCrctSound()
    {
        MakeSound(CrctSnd);
    }
    public void MakeWrngSound()
    {
        MakeSound(WrngSnd);
    }
    public void MakeCoinsSound()
    {
        MakeSound(CoinsSnd);
    }
    public void MakeRemoveSound()
    {
        MakeSound(RemvSnd);
    }
    public void MakeRevealSound()
    {
        MakeSound(RevlSnd);
    }
    public void MakepopupSound()
    {
        MakeSound(ppSnd);
    }
    private void MakeSound(AudioClip originalClip)
    {
        sndVol = getSvdData( "vol", 0) ;
        // A stored 1 mutes every clip, while a missing key defaults to 0 and lets the clip play.
        if (sndVol == 0)
        {
            // PlayClipAtPoint creates a temporary source at this position, so overlapping calls
            // can sound together.
            AudioSource.PlayClipAtPoint(originalClip, transform.position);
        }
    }
    private int getSvdData(string svName, int svVal)
    {
        int rtrVal = 0;
        // The default is written only when the key is missing, leaving an existing value
        // untouched.
        if (!PlayerPrefs.HasKey(svName))
        {
            PlayerPrefs.SetInt(svName, svVal);
        }
        rtrVal = PlayerPrefs.GetInt(svName);
        return (rtrVal);
    }
}
