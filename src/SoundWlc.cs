/*
 * Plays a coin or popup clip and exposes the most recently awakened instance through the static
 * sndwlc_ins. Each play reads the persisted "vol" key, seeding it with 0 if absent, and plays only
 * when the stored value is 0. Start sets the global listener volume to half.
 */
using UnityEngine;

public class SoundWlc : MonoBehaviour
{
    public static SoundWlc sndwlc_ins;
    public AudioClip CoinsSnd;
    public AudioClip ppSnd;
    private int sndVol= 0;
    void Awake()
    {
        if (sndwlc_ins != null)
        {
            Debug.LogError("Multiple instances of SoundEffectsHelper!");
        }
        // The error is only logged, so a later instance still replaces the earlier one here.
        sndwlc_ins = this;
    }
    void Start()
    {
        AudioListener.volume = 0.5f;
    }
    public void MakeCoinsSound()
    {
        MakeSound(CoinsSnd);
    }
    public void MakepopupSound()
    {
        MakeSound(ppSnd);
    }
    private void MakeSound(AudioClip originalClip)
    {
        sndVol = getSvdData( "vol", 0) ;
        // Any nonzero stored "vol" mutes the clip, and a stored 0 plays it.
        if (sndVol == 0)
        {
            AudioSource.PlayClipAtPoint(originalClip, transform.position);
        }
    }
    private int getSvdData(string svName, int svVal)
    {
        int rtrVal = 0;
        // Seeds the key once, so GetInt always has a stored value to return.
        if (!PlayerPrefs.HasKey(svName))
        {
            PlayerPrefs.SetInt(svName, svVal);
        }
        rtrVal = PlayerPrefs.GetInt(svName);
        return (rtrVal);
    }
}
