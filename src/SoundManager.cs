/*
 * Plays the game's sounds when the AceEvents sound events fire, taking the sender's string as the
 * clip's name. Each looping sound gets its own AudioSource, added to this object the first time
 * that name plays and reused after that; single shots share SingleShotSource. Mute and unmute set
 * the global AudioListener volume, which covers every source. The handlers are attached only while
 * the manager is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's sound player. Each loop named in AceEvents.PlayLoopSound plays on its own
/// AudioSource; single shots play once on SingleShotSource. MuteSound mutes all sound and
/// playSound restores it.
/// </summary>
public class SoundManager : MonoBehaviour
{
    // Named as Ace.LoopSounds, Ace.SingleShotSounds and "Click".
    public AudioClip[] Clips;
    public AudioSource SingleShotSource;
    /// <summary>
    /// Keyed by clip name. An entry is made on a name's first play and then kept, so StopLoop for a
    /// name that has never played finds nothing and does nothing.
    /// </summary>
    Dictionary<string, AudioSource> loops = new Dictionary<string, AudioSource>();

    void OnEnable()
    {
        AceEvents.PlayLoopSound += PlayLoop;
        AceEvents.StopLoopSound += StopLoop;
        AceEvents.PlaySingleShotSound += PlaySingleShot;
        AceEvents.MuteSound += Mute;
        AceEvents.playSound += Unmute;
    }

    void OnDisable()
    {
        AceEvents.PlayLoopSound -= PlayLoop;
        AceEvents.StopLoopSound -= StopLoop;
        AceEvents.PlaySingleShotSound -= PlaySingleShot;
        AceEvents.MuteSound -= Mute;
        AceEvents.playSound -= Unmute;
    }

    void PlayLoop(object obj, System.EventArgs args)
    {
        AudioSource source;
        if (!loops.TryGetValue(obj.ToString(), out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = Clip(obj.ToString());
            source.loop = true;
            loops.Add(obj.ToString(), source);
        }
        // Because of this check, asking for a loop that is already playing does not restart it
        // from the beginning.
        if (!source.isPlaying)
        {
            source.Play();
        }
    }

    void StopLoop(object obj, System.EventArgs args)
    {
        AudioSource source;
        if (loops.TryGetValue(obj.ToString(), out source))
        {
            source.Stop();
        }
    }

    void PlaySingleShot(object obj, System.EventArgs args)
    {
        SingleShotSource.PlayOneShot(Clip(obj.ToString()));
    }

    void Mute(object obj, System.EventArgs args)
    {
        AudioListener.volume = 0;
    }

    void Unmute(object obj, System.EventArgs args)
    {
        AudioListener.volume = 1;
    }

    AudioClip Clip(string clipName)
    {
        // Array.Find gives null when no clip has this name.
        return System.Array.Find(Clips, clip => clip.name == clipName);
    }
}
