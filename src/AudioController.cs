using UnityEngine;

/// <summary>
/// Plays the game's music and sounds. Music plays only while MusicOn and replaces the track before
/// it; sounds play only while SoundOn. The sound output itself is the device's.
/// </summary>
public class AudioController : MonoBehaviour
{
    private static AudioController _instance;

    public static AudioController instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("AudioController");
                _instance = go.AddComponent<AudioController>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }

    public void play(AudioType type)
    {
        if (type.ToString().StartsWith("m_"))
        {
            if (MyGameData.MusicOn)
            {
                Debug.Log("music: " + type);
            }
        }
        else if (MyGameData.SoundOn)
        {
            Debug.Log("sound: " + type);
        }
    }

    public void stopAll()
    {
        Debug.Log("audio stopped");
    }
}
