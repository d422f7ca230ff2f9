/*
 * Keeps one persistent audio object across scenes and routes gameplay sound requests to
 * SoundManager. Awake keeps the first instance and destroys later duplicates. Start and every
 * level load read the music and SFX switches from ConfigurationManager, start or stop the music,
 * and push the three volume sliders. SFX requests go through PlayRandom, which drops them while
 * SFX is off.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    private static AudioController _instance;
    [Range(0,1), Tooltip("General volume")]
    public float volume = 0.5f;
    [Range(0,1), Tooltip("SFX volume in relation to general volume")]
    public float sfxVolume = 0.5f;
    [Tooltip("Music volume relative to general volume"), Range(0,1)]
    public float musicVolume = 0.5f;

    bool playMusic;
    bool playSFX;

    public static AudioController Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        // A second copy arriving with a newly loaded scene destroys its own GameObject, so the
        // first instance and its slider values survive.
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        _instance = this;
        DontDestroyOnLoad(this.gameObject);
    }
    
    void Start()
    {
        Application.runInBackground = false;
        Input.gyro.enabled = false;

        UpdateAudioOptions();
    }
    

    public void UpdateAudioOptions()
    {
        playMusic = ConfigurationManager.Instance.UseMusic();
        playSFX = ConfigurationManager.Instance.UseSFX();

        if (playMusic)
        {
            // Music is chosen by the current scene name, so a level load switches tracks.
            SoundManager.PlayConnection(Application.loadedLevelName, false, 0);
        }
        else
        {
            SoundManager.StopMusic();
        }

        UpdateVolumes();
        
    }

    void UpdateVolumes()
    {
        SoundManager.SetVolume(volume);
        SoundManager.SetVolumeMusic(musicVolume);
        SoundManager.SetVolumeSFX(sfxVolume);
    }

    public void PlayRandomJump()
    {
        PlayRandom("Jump");
    }

    internal void PlayRandomGrounded()
    {
        PlayRandom("Fall");
    }

    public void PlayRandomFire()
    {
        PlayRandom("Kick");
    }

    public void PlayRandomBuzz()
    {
        PlayRandom("Buzz");
    }

    public void PlayRandomGoal()
    {
        PlayRandom("Goal");
    }

    void PlayRandom( string group )
    {
        if ( !playSFX ) return;
        SoundManager.PlayCappedSFX(SoundManager.LoadFromGroup(group), group, sfxVolume);
    }

    /// <summary>
    /// Runs on each scene load for this surviving object, so the music follows the new scene and
    /// the config switches are read again.
    /// </summary>
    void OnLevelWasLoaded( int level )
    {
        UpdateAudioOptions();
    }
}
