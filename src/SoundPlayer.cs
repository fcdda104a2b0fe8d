/*
 * Plays sound effects and loops from AudioClips loaded out of Resources/Sounds and looked up by
 * clip name. One-shots share one source. A default loop uses loopSoundSource, and each postfix
 * loop gets its own child object. A delayed loop start is counted down in Update, and MuteSounds
 * mutes the listed sources.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[RequireComponent(typeof(AudioSource))]
public class SoundPlayer : MonoBehaviour
{

    public static SoundPlayer Instance;

    public AudioSource oneShotSoundsSource;
    public AudioSource loopSoundSource;
    public AudioSource[] sources;

    private bool isSoundMuted;

    private float delayedLoopPlay;
    private float delayedPlay;
    private AudioClip delayedLoopClip;
    private AudioClip delayedClip;
    /// <summary>
    /// Keyed by clip name. Dictionary.Add throws if two loaded clips share a name.
    /// </summary>
    private Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Keyed by postfix. Each key holds one child object until StopLoopSound removes it.
    /// </summary>
    private SortedList<string, GameObject> loopObjectsList = new SortedList<string, GameObject>();
    /// <summary>
    /// True while a delayed loop start is pending. Update counts down only then.
    /// </summary>
    private bool canStop = false;

    void Awake()
    {
        Instance = this;
        GetAllSounds();
    }

    void Start()
    {

    }

    void Update()
    {
        if (delayedLoopPlay > 0)
        {
            if (canStop)
            {
                delayedLoopPlay -= Time.deltaTime;
            }
            if (delayedLoopPlay <= 0)
            {
                delayedLoopPlay = 0;
                // Delay and postfix take their defaults here, so the delayed clip goes to the
                // shared loop source.
                PlayLoopSound(delayedLoopClip);
            }
        }
    }

    void GetAllSounds ()
    {
        // Every asset in the folder must be an AudioClip, as the cast throws otherwise.
        Object[] objects = Resources.LoadAll("Sounds");
        if(objects.Length > 0)
        {
            foreach(Object obj in objects)
            {
                AudioClip clip = (AudioClip)obj;
                sounds.Add(clip.name, clip);
            }
        }
        else
        {
            Debug.LogWarning("Can't find sounds in dir _assets/Resources/Sounds_!");
        }
    }
    
    public void PlaySound(AudioClip clip)
    {
        if (clip)
        {
            // The clip that plays is the loaded one with the same name, not necessarily the object
            // passed in.
            if (sounds.ContainsKey(clip.name))
            {
                oneShotSoundsSource.PlayOneShot(sounds[clip.name]);
            }
            else
            {
                Debug.LogWarning("Can't find audioclip with name : " + clip.name);
            }
        }
        else
        {
            Debug.LogWarning("Audioclip not attached to script");
        }
    }

    public void PlayLoopSound(AudioClip clip, float delay = 0, string postfix = "")
    {
        if (clip)
        {
            if (sounds.ContainsKey(clip.name))
            {
                // A non-zero delay only schedules the clip and replaces any pending one. The
                // postfix is not used on that path.
                if (delay == 0)
                {
                    if (postfix == string.Empty)
                    {
                        // If the shared loop is already playing, the call is ignored. Call
                        // StopLoopSound first to change the clip.
                        if (!loopSoundSource.isPlaying)
                        {
                            loopSoundSource.clip = sounds[clip.name];
                            loopSoundSource.loop = true;
                            loopSoundSource.Play();
                        }
                    }
                    else
                    {
                        CreateLoopObject(clip, postfix);
                    }
                }
                else
                {
                    delayedLoopPlay = delay;
                    delayedLoopClip = clip;
                    canStop = true;
                }
            }
            else
            {
                Debug.LogWarning("Can't find audioclip with name : " + clip.name);
            }
        }
        else
        {
            Debug.LogWarning("Audioclip not attached to script");
        }
    }

    void CreateLoopObject(AudioClip clip, string postfix)
    {
        GameObject go = new GameObject();
        go.transform.parent = transform;
        go.AddComponent<AudioSource>();
        go.name = "LoopSoundObject_" + postfix;
        go.GetComponent<AudioSource>().clip = sounds[clip.name];
        go.GetComponent<AudioSource>().loop = true;
        go.GetComponent<AudioSource>().Play();
        // SortedList.Add throws for a postfix already in use, after the child object has been
        // created.
        loopObjectsList.Add(postfix, go);
    }

    public void StopLoopSound(string postfix = "")
    {
        if (postfix == string.Empty)
        {
            // The empty postfix stops the shared loop and also cancels any pending delayed start.
            loopSoundSource.Stop();
            loopSoundSource.loop = false;
            loopSoundSource.clip = null;
            StopDelayedSound();
        }
        else
        {
            if (loopObjectsList.ContainsKey(postfix))
            {
                // Destroying the child also ends its AudioSource.
                Destroy(loopObjectsList[postfix].gameObject);
                loopObjectsList.Remove(postfix);
            }
        }
    }

    void StopDelayedSound()
    {
        if (canStop)
        {
            canStop = false;
            delayedLoopPlay = 0;
            delayedLoopClip = null;
        }
    }

    public void MuteSounds(bool flag)
    {
        // Only the AudioSources assigned to sources are affected.
        foreach (AudioSource source in sources)
        {
            source.mute = flag;
        }
    }

    public void SetLoopPitch(float value)
    {
        // Pitch applies only to the shared loop source. SetLoopVolume also reaches the postfix
        // loops.
        loopSoundSource.pitch = value;
    }

    public void SetLoopVolume(float value)
    {
        loopSoundSource.volume = value;
        // Also sets the volume of every postfix loop object.
        if(loopObjectsList.Count > 0)
        {
            foreach(GameObject obj in loopObjectsList.Values)
            {
                obj.GetComponent<AudioSource>().volume = value;
            }
        }
    }
}
