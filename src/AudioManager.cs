using UnityEngine;

/// <summary>
/// One music source and one source for one-shot sounds. The two switches are kept in PlayerPrefs
/// as 1/0 ("MusicOn", "SoundsOn"), on by default.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager _this;

    public AudioClip bipMenu;
    public AudioClip woosh;

    [HideInInspector] public AudioSource music;
    [HideInInspector] public AudioSource sounds;

    public bool SoundsOn
    {
        get { return PlayerPrefs.GetInt("SoundsOn", 1) == 1; }
        set { PlayerPrefs.SetInt("SoundsOn", value ? 1 : 0); sounds.mute = !value; }
    }

    public bool MusicOn
    {
        get { return PlayerPrefs.GetInt("MusicOn", 1) == 1; }
        set { PlayerPrefs.SetInt("MusicOn", value ? 1 : 0); music.mute = !value; }
    }

    void Awake()
    {
        _this = this;
        music = gameObject.AddComponent<AudioSource>();
        sounds = gameObject.AddComponent<AudioSource>();
        music.mute = !MusicOn;
        sounds.mute = !SoundsOn;
    }

    // The same clip already playing keeps playing and only takes the new loop and pitch, unless forced.
    public void PlayMusic(AudioClip clip, bool loop, float pitch, bool forceRestart = false)
    {
        music.loop = loop;
        music.pitch = pitch;
        if (!forceRestart && music.clip == clip && music.isPlaying)
            return;
        music.clip = clip;
        music.Play();
    }

    public void PlaySound(AudioClip clip, float volume = 1f)
    {
        if (clip != null && SoundsOn)
            sounds.PlayOneShot(clip, volume);
    }

    public void PauseMusic()
    {
        music.Pause();
    }

    public void UnpauseMusic()
    {
        music.UnPause();
    }

    public void SwitchMuteSounds()
    {
        SoundsOn = !SoundsOn;
        PlayerPrefs.Save();
    }

    public void SwitchMuteMusic()
    {
        MusicOn = !MusicOn;
        PlayerPrefs.Save();
    }
}
