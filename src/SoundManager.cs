using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    public AudioSource musicSource;            //Drag a reference to the audio source which will play the music.
    private Dictionary<SFXName, AudioClip> audioClipLib;
    private AudioClip[] musicLib;
    private List<AudioSource> sfxChannels;
    public bool musicStop = false;
    private int currentMusic = 0;
    private int sfxChannelCounter = 0;

    /// <summary>
    /// Keeps a single SoundManager across scene loads; a later copy destroys its own GameObject.
    /// </summary>
    void Awake()
    {
        //Check if instance already exists
        if (instance == null)
        {
            //if not, set instance to this
            instance = this;
        }
        //If instance already exists and it's not this:
        else if (instance != this)
        {
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a SoundManager.
            Destroy(gameObject);
        }

        //Sets this to not be destroyed when reloading scene
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(instance);

        // One clip per SFXName from Resources/Sounds/SFX, named after the member, and four sfx
        // channels, so up to four sounds overlap before the oldest is cut off.
        audioClipLib = new Dictionary<SFXName, AudioClip>();
        foreach (SFXName name in System.Enum.GetValues(typeof(SFXName)))
            audioClipLib[name] = Resources.Load<AudioClip>("Sounds/SFX/" + name);
        sfxChannels = new List<AudioSource>();
        for (int i = 0; i < 4; i++)
            sfxChannels.Add(gameObject.AddComponent<AudioSource>());
        // The tracks PlayNextMusic steps through, from Resources/Sounds/Music.
        musicLib = Resources.LoadAll<AudioClip>("Sounds/Music");
    }

    void Start()
    {
    }
    /// <summary>
    /// Advances to the next track and wraps to the first after the last, e.g. with 3 tracks index 2
    /// goes to 0.
    /// </summary>
    public void PlayNextMusic()
    {
        currentMusic += 1;
        if (currentMusic > (musicLib.Length - 1)) currentMusic = 0;
        musicSource.clip = musicLib[currentMusic];
        musicSource.Play();
        
    }

    public void Update()
    {
    }

    /// <summary>
    /// Plays the clip on the next sfx channel in turn.
    /// </summary>
    public void PlaySFX(SFXName clip)
    {
        AudioSource source = sfxChannels[sfxChannelCounter];
        sfxChannelCounter = (sfxChannelCounter + 1) % sfxChannels.Count;
        source.clip = audioClipLib[clip];
        source.Play();
    }

    public void ToggleMute()
    {
    }

    public static SoundManager instance = null;     //Allows other scripts to call functions from SoundManager.             

}
