/*
 * Plays the game's audio through a fixed set of AudioSources held in static arrays, so any script
 * can call the static methods once Awake has copied the inspector arrays into them. Source 0 is
 * reserved for background music. Sources from index 1 up form a pool for effects: PlaySound picks
 * from it, and PauseSound and ResumeSound mute and unmute it together. The flags IsGameSound and
 * IsBGSound decide whether newly started effects and music start muted. Every method indexes
 * GameASource and InGameSound directly, so none may run before Awake.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip[] tempAudioClips;
    /// <summary>
    /// Clip table indexed by the int passed to PlaySound and PlayBGSound; it is filled from
    /// tempAudioClips in Awake.
    /// </summary>
    public static AudioClip[] InGameSound;

    public AudioSource[] tempAudioSource;
    public static AudioSource[] GameASource;

    /// <summary>
    /// When false, effects start muted; it also gates ResumeSound and the mute state in
    /// PlayBGSound2.
    /// </summary>
    public static bool IsGameSound =true;
    public static bool IsSFXSound=true;
    public static bool IsBGSound=true;

    bool isGamePlayAudio;
    void Awake()
    {
        isGamePlayAudio = false;
        InGameSound = tempAudioClips;
        GameASource = tempAudioSource;
    }

    public static void changeBGSoundVolume(float volume)
    {
        GameASource[0].volume = volume;
    }

    /// <summary>
    /// Unmutes only sources that are still playing, from index 1 up, so music on source 0 keeps its
    /// own mute state; nothing changes while IsGameSound is false.
    /// </summary>
    public static void ResumeSound()
    {
        if (IsGameSound)
        {
            for (int i = 1; i < GameASource.Length; i++)
            {
                if (GameASource[i].isPlaying)
                {
                    GameASource[i].mute = false;
                }
            }
        }
    }

	/// <summary>
	/// Mutes rather than stops, so effects keep advancing and ResumeSound can bring them back
	/// mid-clip.
	/// </summary>
	public static void PauseSound()
	{
        for (int i = 1; i < GameASource.Length; i++)
        {
            if (GameASource[i].isPlaying)
            {
                GameASource[i].mute = true;
            }
        }
	}

    public static void PlaySound(int index)
    {
        int sourceIndex=0;
        // A clip already playing audibly on any source is not started twice; a muted playing copy
        // does not count, so it gets a second source.
        if (isClipAlReadyPlay(index))
            return;
        // Takes the first idle source after index 0: with four sources where 1 and 2 are busy, the
        // pass at i=2 finds 3 idle. If all are busy, the last pass (i = Length-1) picks the last
        // source, which is restarted with the new clip. With a single source that is source 0.
        for (int i = 0; i < GameASource.Length; i++)
        {
            if (i + 1 < GameASource.Length)
            {
                if (!GameASource[i + 1].isPlaying)
                {
                    sourceIndex = i + 1;
                    break;
                }
            }
            else
            { 
                sourceIndex=GameASource.Length-1;
            }
        }
        GameASource[sourceIndex].clip = InGameSound[index];
        GameASource[sourceIndex].Play();
       
        // Volume is reset to full on every play, overriding whatever an earlier call left on the
        // reused source.
        GameASource[sourceIndex].volume = 1;
        if (IsGameSound)
        {
            if (GameASource[sourceIndex].mute)
                GameASource[sourceIndex].mute = false;
        }
        else
        {
            GameASource[sourceIndex].mute = true;
        }
    }
    /// <summary>
    /// Uses the same source choice as PlaySound(int) but applies the caller's volume.
    /// </summary>
    public static void PlaySound(int index,float volume)
    {
        int sourceIndex = 0;
        if (isClipAlReadyPlay(index))
            return;
        for (int i = 0; i < GameASource.Length; i++)
        {
            if (i + 1 < GameASource.Length)
            {
                if (!GameASource[i + 1].isPlaying)
                {
                    sourceIndex = i + 1;
                    break;
                }
            }
            else
            {
                sourceIndex = GameASource.Length - 1;
            }
        }

        GameASource[sourceIndex].clip = InGameSound[index];
        GameASource[sourceIndex].Play();
        GameASource[sourceIndex].volume = volume;

        if (IsGameSound)
        {
            if (GameASource[sourceIndex].mute)
                GameASource[sourceIndex].mute = false;
        }
        else
        {
            GameASource[sourceIndex].mute = true;
        }
    }

    static bool isClipAlReadyPlay(int index)
    {
        for (int i = 0; i < GameASource.Length; i++)
        {
            if (GameASource[i].clip == InGameSound[index])
            {
                if (GameASource[i].isPlaying && GameASource[i].mute == false)
                    return true;
            }
        }
        return false;
    }

    public static void setBGSound()
    {
        if (IsBGSound)
            GameASource[0].mute = false;
        else
            GameASource[0].mute = true;
    }
    /// <summary>
    /// Applies the requested mute only while music is enabled; with IsBGSound false, source 0 is
    /// left as it is.
    /// </summary>
    public static void setBGSound(bool isMute)
    {
          if (IsBGSound)
            GameASource[0].mute = isMute;    
    }

  
    public static void PlayBGSound(int clipIndex)
    {
        if (IsBGSound)
   
            GameASource[0].mute = false;
        else
            GameASource[0].mute = true;
        GameASource[0].loop = true;
        GameASource[0].clip = InGameSound[clipIndex];
        GameASource[0].Play();
    }

    /// <summary>
    /// Plays once without looping, and its mute follows IsGameSound rather than IsBGSound.
    /// </summary>
    public static void PlayBGSound2(int clipIndex)
    {
        if (IsGameSound)
            GameASource[0].mute = false;
        else
            GameASource[0].mute = true;
        GameASource[0].loop = false;
        GameASource[0].clip = InGameSound[clipIndex];
        GameASource[0].Play();
    }
    /// <summary>
    /// Stops every source, music on source 0 included.
    /// </summary>
    public static void StopSound()
    {
        for (int i = 0; i < GameASource.Length; i++)
        {
            GameASource[i].Stop();
        }
    }
}
