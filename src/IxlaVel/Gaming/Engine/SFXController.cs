using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// Plays sound effects by clip number through the AudioSource of the scene's SFXController.
    /// </summary>
    public abstract class _SFXController : MonoBehaviour
    {
        public AudioClip[] Clips;

        static _SFXController current;
        static bool isMuted;

        protected virtual void Awake()
        {
            current = this;
            Source.mute = isMuted;
        }

        AudioSource Source
        {
            get
            {
                AudioSource source = GetComponent<AudioSource>();
                return source != null ? source : gameObject.AddComponent<AudioSource>();
            }
        }

        /// <summary>
        /// Negative numbers (no clip configured) and numbers past the clip list are ignored.
        /// </summary>
        public static void AudioPlaySFX(int clipNo)
        {
            if (current == null || clipNo < 0 || current.Clips == null || clipNo >= current.Clips.Length)
            {
                return;
            }
            AudioSource source = current.Source;
            source.clip = current.Clips[clipNo];
            source.Play();
        }

        public static void Mute(bool isMute)
        {
            isMuted = isMute;
            if (current != null)
            {
                current.Source.mute = isMute;
            }
        }
    }
}

public class SFXController : IxlaVel.Gaming.Engine._SFXController
{
}
