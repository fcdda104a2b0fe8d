/*
 * Plays a playlist of clips in order or at random, starting a new track only when the AudioSource
 * is idle. With dontDestroy set, the first instance detaches to the root and survives scene loads,
 * and later copies remove themselves. An empty playlist turns playback off.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicPlayer : MonoBehaviour
{
    public static MusicPlayer Instance;
    public MusicPlayerMode musicPlayerMode = MusicPlayerMode.NormalPlay;
    public bool dontDestroy;
    public AudioClip[] playlist;

    private AudioSource audioSource;
    private int lastTrackID;
    private int randomTrackID;
    private bool canPlay = true;

    void Awake()
    {
        if (dontDestroy)
        {
            // Only the first instance is kept, so music continues without restarting on a scene
            // change.
            if (Instance != null)
            {
                Destroy(gameObject);
            }
            else
            {
                Instance = this;
            }
        }
        else
        {
            Instance = this;
        }
    }

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        transform.parent = null;
        // Kept across scene loads from here, as only root objects can be.
        if (dontDestroy)
        {
            DontDestroyOnLoad(gameObject);
        }

        // Playback stays off when the playlist is empty, so no code indexes playlist[0].
        if (isEmpty())
        {
            canPlay = false;
        }
    }

    void Update()
    {
        if(canPlay)
        {
            switch (musicPlayerMode)
            {
                case MusicPlayerMode.NormalPlay:
                    NormalPlay();
                    break;
                case MusicPlayerMode.RandomPlay:
                    RandomPlay();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// A new random index is drawn every frame but is used only when the source is idle.
    /// </summary>
    void RandomPlay()
    {
        randomTrackID = Random.Range(0, playlist.Length);
        // There is only one reroll, so a repeat of the last track is less likely but can still
        // happen. lastTrackID starts at 0.
        if (randomTrackID == lastTrackID)
        {
            randomTrackID = Random.Range(0, playlist.Length);
        }

        if (!audioSource.isPlaying)
        {
            PlayNewTrack(randomTrackID);
            lastTrackID = randomTrackID;
        }
    }

    void NormalPlay()
    {
        // Plays the playlist in order from the first track; when a track ends, lastTrackID moves on
        // and wraps to 0 at playlist.Length.
        if (!audioSource.isPlaying)
        {
            PlayNewTrack(lastTrackID);

            lastTrackID++;
            if (lastTrackID == playlist.Length)
            {
                lastTrackID = 0;
            }
        }
    }

    void PlayNewTrack(int trackID)
    {
        // trackID must be a valid index into the playlist.
        audioSource.clip = playlist[trackID];
        audioSource.Play();
    }

    void StopPlay()
    {
        // StopPlay and StartPlay mute rather than stop. The source keeps playing silently, so
        // track advancing is unaffected.
        audioSource.mute = true;
    }

    void StartPlay()
    {
        audioSource.mute = false;
    }

    bool isEmpty()
    {
        if (playlist.Length > 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
