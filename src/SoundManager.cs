/*
 * Plays one clip at a time on each of two effect sources. Tornado spawns use the secondary source,
 * so taps and crashes on the primary one do not cut that sound off.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource efxSource;
    public AudioSource musicSource;
    public AudioSource secondaryEfxSource;
    public static SoundManager instance = null;

    private void Awake()
    {
        instance = this;
    }

    public void PlaySingle(AudioClip clip)
    {
        efxSource.clip = clip;

        efxSource.Play();
    }

    public void PlaySecondarySingle(AudioClip clip)
    {
        secondaryEfxSource.clip = clip;

        secondaryEfxSource.Play();
    }
}
