/*
 * Keeps one persistent music object that plays named clips by spawning a child copy of an
 * AudioSource prefab for each track. The static helpers find the object named BGM and forward each
 * request by SendMessage, so such an active object must exist, or Find returns null and the call
 * throws. currentBGM tracks the newest child; older children are only told to fade out, and
 * deleteBGM destroys them all.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BGM : MonoBehaviour
{
    public AudioClip[] audioClips;
    public String[] names;
    public AudioSource source;
    public GameObject currentBGM;

    public BGM()
    {
    }

    public virtual void Start()
    {
        // Survives scene loads so the static helpers still find it later.
        Application.DontDestroyOnLoad(gameObject);
    }

    public static void play(String s)
    {
        GameObject.Find("BGM").SendMessage("playBGM", s);
    }

    public virtual void playBGM(String s)
    {
        AudioClip clip = null;
        if (currentBGM)
            currentBGM.SendMessage("fadeOut");
        for (int i = 0; i < names.Length; i++)
            if (names[i] == s)
            {
                // With no matching name clip stays null and the new instance gets a null clip.
                clip = audioClips[i];
                break;
            }
        // Cloning the AudioSource copies its whole GameObject; the casts and GetComponent lead
        // back to that clone.
        GameObject instance = ((AudioSource) ((AudioSource) Instantiate(source, Vector3.zero, Quaternion.identity)).GetComponent(typeof(AudioSource))).gameObject;
        instance.transform.parent = this.transform;
        instance.SendMessage("setClip", clip);
        instance.name = "BGM Instance";
        currentBGM = instance;
    }

    public virtual void stopBGM()
    {
        Debug.Log("stopBGM");
        if (currentBGM)
            currentBGM.SendMessage("fadeOut");
    }

    public virtual void deleteBGM()
    {
        Debug.Log("deleteBGM");
        foreach (Transform child in this.transform)
            Destroy(child.gameObject);
    }

    public virtual void setBGMVolume(float volume)
    {
        if (currentBGM)
            currentBGM.SendMessage("setVolume", volume);
    }

    public static void setVolume(float volume)
    {
        GameObject.Find("BGM").SendMessage("setBGMVolume", volume);
    }

    public static void stop()
    {
        GameObject.Find("BGM").SendMessage("stopBGM");
    }

    public static void delete()
    {
        GameObject.Find("BGM").SendMessage("deleteBGM");
    }
}
