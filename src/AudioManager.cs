using UnityEngine;

/// <summary>
/// Plays the game's sound effects and music.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public enum SFXType { BULLET, MISSILE, JETPACK };
    public enum MusicType { MENU };

    /// One clip per SFXType and per MusicType, in their order
    public AudioClip[] sfxClips;
    public AudioClip[] musicClips;
    public AudioSource sfxSource;
    public AudioSource musicSource;
    /// Beyond this distance a sound is silent
    public float hearingDistance = 200f;

    void Awake()
    {
        Instance = this;
    }

    public void playSFX(SFXType type, float distance)
    {
        sfxSource.PlayOneShot(sfxClips[(int)type], 1f - Mathf.Clamp01(distance / hearingDistance));
    }

    public void ToggleMusic(bool on, MusicType type)
    {
        musicSource.Stop();
        if (on)
        {
            musicSource.clip = musicClips[(int)type];
            musicSource.loop = true;
            musicSource.Play();
        }
    }
}
