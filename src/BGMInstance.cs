using System.Collections;
using UnityEngine;

[System.Serializable]
public class BGMInstance : MonoBehaviour
{
    public bool inProcess;
    public bool fadingOut;
    public float originalVolume;

    public BGMInstance()
    {
        originalVolume = 1;
    }

    public virtual void setClip(AudioClip c)
    {
        audio.clip = c;
        StartCoroutine(fadeIn());
    }

    /// <summary>
    /// Only one fade runs at a time; a fadeIn or setVolume started while inProcess is true returns
    /// at once and is dropped, while a fadeOut waits for the running one to end.
    /// </summary>
    public virtual IEnumerator fadeIn()
    {
        if (inProcess)
            yield break;
        inProcess = true;
        audio.Play();
        // Rises by the frame's delta each step, so a fade from 0 to full volume 1 reaching the 0.6
        // cap takes about 0.6 seconds.
        while (audio.volume < system.BGMVolume * 0.6f)
        {
            audio.volume = audio.volume + system.deltaTime;
            yield return null;
        }
        // Snaps to the cap because the last step can overshoot it.
        audio.volume = system.BGMVolume * 0.6f;
        inProcess = false;
    }

    public virtual IEnumerator fadeOut()
    {
        while (inProcess)
            yield return null;
        inProcess = true;
        fadingOut = true;
        while (audio.volume > 0)
        {
            // Falls twice as fast as fadeIn, so 0.6 takes about 0.3 seconds.
            audio.volume = audio.volume - system.deltaTime * 2;
            yield return null;
        }
        audio.volume = 0;
        inProcess = false;
        // The instance removes itself once silent, so the caller never destroys it.
        Destroy(gameObject);
    }

    public virtual IEnumerator setVolume(float volume)
    {
        Debug.Log("setVolume " + volume);
        
        if (inProcess)
            yield break;
        inProcess = true;
        // MoveTowards lands exactly on the target, so this equality test ends the loop.
        while (originalVolume != volume * system.BGMVolume * 0.6f)
        {
            originalVolume = Mathf.MoveTowards(originalVolume, volume * system.BGMVolume * 0.6f, system.deltaTime * 0.3f);
            yield return null;
        }
        inProcess = false;
    }

    public virtual void Update()
    {
        // Leaves the volume to a fade-out, which would never reach zero otherwise.
        if (!fadingOut && system.BGMVolume != audio.volume * originalVolume)
            audio.volume = Mathf.MoveTowards(audio.volume * originalVolume, system.BGMVolume, Time.deltaTime * 2);
    }
}
