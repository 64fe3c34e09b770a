/*
 * Loads an audio clip from sourceUrl into this object's AudioSource and plays it once ready.
 * SetSoundPath must run before PlaySound, which reads source.clip.
 */
using UnityEngine;

public class AudioStreamer : MonoBehaviour {

    public AudioSource source;
    public string sourceUrl;

    public void SetSoundPath()
    {
        WWW mWWW = new WWW(sourceUrl);   
        source = GetComponent<AudioSource>();
        source.clip = mWWW.GetAudioClip();
    }

    public void PlaySound()
    {
        if(!source.isPlaying && source.clip.isReadyToPlay)
        {
            source.Play();
        }
    }
}
