// Stand-in for the audio toolkit's AudioController (the toolkit and sound files are not here).
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
    // What the host and tests read: the music playing ("" when none), category volumes, pause.
    public static string CurrentMusic = string.Empty;
    public static readonly Dictionary<string, float> CategoryVolumes = new Dictionary<string, float>();
    public static bool IsPaused;

    static AudioController instance;

    // The scene's AudioController: set in Awake, else found; null when the scene has none.
    public static AudioController Instance
    {
        get
        {
            if (instance == null) instance = Object.FindObjectOfType<AudioController>();
            return instance;
        }
    }

    void Awake() { instance = this; }

    public static void Play(string audioID) { Debug.Log("sound: " + audioID); }

    public static void PlayMusic(string audioID)
    {
        CurrentMusic = audioID;
        Debug.Log("music: " + audioID);
    }

    // The fade is not heard: the music stops at once.
    public static void StopMusic(float fadeOut = 0f)
    {
        CurrentMusic = string.Empty;
        Debug.Log("music stop");
    }

    public static void SetCategoryVolume(string name, float volume) { CategoryVolumes[name] = volume; }

    public static void PauseAll(float fadeOut = 0f) { IsPaused = true; }

    public static void UnpauseAll(float fadeIn = 0f) { IsPaused = false; }
}
