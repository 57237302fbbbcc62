using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Class represents game sound.
/// Can be played (plays the samples in Sounds arrays by the source AudioSource)
/// and queudes (plays the soundsin one by one as on AudioSource.OnFinish event).
/// </summary>
[System.Serializable]
public class GameSound
{
    /// <summary>
    /// Samples of the sound.
    /// </summary>
    public List<AudioClip> Sounds = new List<AudioClip>();
    /// <summary>
    /// Must sound playback be repeated.
    /// </summary>
    public bool Loop = false;
    /// <summary>
    /// Name of the sound.
    /// </summary>
    public string Name = string.Empty;

    private bool isEnabled = false;
    private AudioSource src;
    private Queue<AudioClip> audioQueue = new Queue<AudioClip>();

    /// <summary>
    /// Plays sound on the given audio source.
    /// </summary>
    /// <param name="source">audio source to play on</param>
    /// <returns>this sound.</returns>
    public GameSound Play(AudioSource source)
    {
        // The source is kept so PlayNext can go on with the queue later; Play must run once before
        // PlayNext or src stays null.
        src = source;
        audioQueue.Clear();
        // Clips are queued in list order; an empty Sounds list queues nothing, so PlayNext returns
        // false at once.
        Sounds.ForEach(p => audioQueue.Enqueue(p));
        PlayNext();
        return this;
    }

    /// <summary>
    /// Plays a random sample of this sound on the given source.
    /// </summary>
    /// <param name="source">AudioSource to play on.</param>
    public void PlayRandom(AudioSource source)
    {
        source.Stop();
        // Random.Range with int bounds excludes the upper bound, so any index is valid; an empty
        // Sounds list throws here.
        source.clip = Sounds[UnityEngine.Random.Range(0, Sounds.Count)];
        source.Play();
    }

    /// <summary>
    /// Plays the following sound.
    /// </summary>
    /// <returns>TRUE if has something to play; FALSE - plays last clip.</returns>
    public bool PlayNext()
    {
        // Each call stops the source and starts the next clip, so it should run only once the
        // current clip has ended.
        if (audioQueue.Count > 0)
        {
            src.Stop();
            src.clip = audioQueue.Dequeue();
            src.Play();
            return true;
        }
        else if (Loop && Sounds.Count > 0)
        {
            // Looping refills the queue from Sounds and starts again from its first clip.
            Play(src);
            return true;
        }
        return false;
    }
}

/// <summary>
/// DON'T USE IT ANYMORE
/// </summary>
[System.Obsolete]
public class AudioController : MonoBehaviour
{
    /// <summary>
    /// List of the game sounds.
    /// </summary>
    public List<GameSound> GameSounds = new List<GameSound>();
    /// <summary>
    /// AudioSource to play the sounds.
    /// </summary>
    public AudioSource ASource;

    private GameSound curSounds;
    private bool isEnabled;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The next clip is started only after the source has gone quiet, which chains the queued
        // clips one per finished clip.
        if (isEnabled && !ASource.isPlaying)
        {
            if (curSounds != null)
            {
                // When the queue runs dry and Loop is false, PlayNext returns false and polling
                // stops.
                isEnabled = curSounds.PlayNext();
                Debug.Log(isEnabled);
            }
            else
                isEnabled = false;
        }
    }

    /// <summary>
    /// Plays sound and queues sound clips if the original one has sound clips too.
    /// </summary>
    /// <param name="soundName">sound to play by name.</param>
    public void PlayQueued(string soundName)
    {
        // Find returns null for an unknown name, and calling Play on it then throws.
        curSounds = GameSounds.Find(p => p.Name == soundName).Play(ASource);
        isEnabled = true;
    }

    /// <summary>
    /// Plays sound with sound clips one by one.
    /// </summary>
    /// <param name="soundName">sound to play by name.</param>
    public void Play(string soundName)
    {
        isEnabled = false;
        GameSounds.Find(p => p.Name == soundName).Play(ASource);
    }

    /// <summary>
    /// Plays a random sample from a sound.
    /// </summary>
    /// <param name="soundName">sound to play by name.</param>
    public void PlayRandom(string soundName)
    {
        GameSounds.Find(p => p.Name == soundName).PlayRandom(ASource);
    }

    /// <summary>
    /// Stops the sound.
    /// </summary>
    public void Stop()
    {
        isEnabled = false;
        ASource.Stop();
    }
}
