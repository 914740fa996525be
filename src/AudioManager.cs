/*
 * Central sound player reached through the static instance. One-shot effects go through the shared
 * sfxSource with random pitch and volume. Bird, rain and wind each loop on a source of their own,
 * so the three ambient layers can run and stop independently. Callers pass the public clips back
 * in, as GridManager does with hoeSound and Tutorial does with clickSound.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    //player
    public AudioSource sfxSource;
    public AudioSource musicSource;

    //env
    public AudioSource birdSource;
    public AudioSource rainSource;
    public AudioSource windSource;

    //audio
    public AudioClip rainWeather;
    public AudioClip windWeather;
    public AudioClip birdWeather;
    public AudioClip hoeSound;
    public AudioClip waterSound;
    public AudioClip plantSound;
    public AudioClip harvestSound;
    public AudioClip robotOneSound;
    public AudioClip robotTwoSound;
    public AudioClip clickSound;
    public AudioClip soldSound;
    public AudioClip boughtSound;
    public AudioClip hoverButton;
    public AudioClip clickButton;
    public AudioClip openUI;

    /// <summary>
    /// A second copy destroys its object and leaves the instance to the first.
    /// </summary>
    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
    }

    public void PlaySound(AudioClip clip)
    {
        // Pitch and volume scale are each drawn from 0.8 to 1.2, so repeated plays of one clip,
        // such as the tutorial's per-letter click, vary slightly.
        sfxSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        float randomVolume = UnityEngine.Random.Range(0.8f, 1.2f);
        sfxSource.PlayOneShot(clip, randomVolume);
        Debug.Log("Play: " + clip.name);
    }

    public void PlayLoopedBirds(AudioClip clip)
    {
        // Setting the clip and calling Play restarts the source from the beginning, even when it
        // was already playing that clip.
        birdSource.clip = clip;
        birdSource.loop = true;
        birdSource.Play();
    }
    public void PlayLoopedRain(AudioClip clip)
    {
        rainSource.clip = clip;
        rainSource.loop = true;
        rainSource.Play();
    }
    public void PlayLoopedWind(AudioClip clip)
    {
        windSource.clip = clip;
        windSource.loop = true;
        windSource.Play();
    }
    public void StopLoopedBirds()
    {
        birdSource.Stop();
    }
    public void StopLoopedRain()
    {
        rainSource.Stop();
    }
    public void StopLoopedWind()
    {
        windSource.Stop();
    }

    public void PlayRobotSound()
    {
        sfxSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        float randomVolume = UnityEngine.Random.Range(0.8f, 1.2f);
        // Integer Random.Range excludes its upper bound, so soundIndex is 1 or 2 and the switch
        // always picks one of the two robot clips.
        int soundIndex = UnityEngine.Random.Range(1, 3);
        AudioClip robotSound = null;
        switch (soundIndex)
        {
            case 1:
                robotSound = robotOneSound;
                break;
            case 2:
                robotSound = robotTwoSound;
                break;
        }
        sfxSource.PlayOneShot(robotSound, randomVolume);
    }
}
