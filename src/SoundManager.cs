/*
 * Plays background music and sound effects through two AudioSources, looking up clips by SoundType
 * in mClips. Awake applies the saved Sound and Music settings as volumes and keeps the object
 * across scene loads.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    static SoundManager m_Instance;

    public Sound[] mClips;
    public AudioSource mMusicSource;
    public AudioSource mSfxSource;

    public static SoundManager Instance {
        get {
            return m_Instance;
        }
    }
    void Awake() {
        if (m_Instance != null) {
            Destroy(gameObject);
        } else {
            m_Instance = this;
        }
        // Writes the same first-run defaults as GameManager, so the settings exist whichever Awake
        // runs first.
        if (PlayerPrefs.GetInt("FirstTime") < 1) {
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.SetInt("Music", 1);
        }
        // The sound setting is on/off: on gives effects volume 0.5 and off mutes them.
        if (PlayerPrefs.GetInt("Sound") > 0) {
            SetVolum(0.5f);
        } else {
            SetVolum(0);
        }
        // The stored int is used directly as the volume, so 1 means full volume and 0 means muted.
        SetMusicVolum(PlayerPrefs.GetInt("Music"));
        DontDestroyOnLoad(this);
    }

    public void StopMusic() {
        // Pauses rather than stops, so ResumeMusic continues from the same point in the clip.
        mMusicSource.Pause();
    }
    public void ResumeMusic() {
        mMusicSource.Play();
    }
    public void PlayMusic(SoundType type, bool loop = true) {
        var clip = GetSoundByType(type);

        // A type with no entry in mClips is silently ignored.
        if (clip == null)
            return;

        mMusicSource.clip = clip;
        mMusicSource.loop = loop;
        mMusicSource.Play();
    }

    public void StopSfx() {
        mSfxSource.Stop();
    }

    public void PlaySfx(SoundType type) {
        var clip = GetSoundByType(type);

        if (clip == null)
            return;

        // PlayOneShot lets several effects overlap on the one source without replacing its clip.
        mSfxSource.PlayOneShot(clip);
    }

    public void PlaySfx(AudioClip clip) {
        if (clip == null)
            return;

        mSfxSource.PlayOneShot(clip);
    }

    private AudioClip GetSoundByType(SoundType type) {
        // The first entry with a matching type wins, so duplicate types after it are never played.
        foreach (var item in mClips) {
            if (item.type == type) {
                return item.clip;
            }
        }

        return null;
    }
    public void SetVolum(float number) {
        mSfxSource.volume = number;
    }

    public void SetMusicVolum(float number) {
        mMusicSource.volume = number;
    }
}
