/*
 * Plays effects only while the saved "SoundOff" value is 0, which is also its value before
 * anything is stored. Loose clips go through one shared source created on first use, while scene
 * sources play themselves.
 */
using UnityEngine;

public static class AudioManager
{
    private static AudioSource effectSource;

    public static bool IsSoundOn
    {
        get { return PlayerSettingRW.GetPlayerIntValue("SoundOff") == 0; }
        set { PlayerSettingRW.SetPlayerValue("SoundOff", value ? 0 : 1); }
    }

    public static void PlayEffect(AudioClip clip)
    {
        if (!IsSoundOn || clip == null)
        {
            return;
        }
        if (effectSource == null)
        {
            effectSource = new GameObject("AudioManager").AddComponent<AudioSource>();
        }
        effectSource.PlayOneShot(clip);
    }

    public static void PlayEffect(AudioSource source)
    {
        if (IsSoundOn && source != null)
        {
            source.Play();
        }
    }
}
