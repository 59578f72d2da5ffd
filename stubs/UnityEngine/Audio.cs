// Stand-in for Unity's audio, animation and movie playback (the engine is not on this machine): nothing is heard or drawn; playing state follows the clip length in scaled time.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
		}
	}

	public sealed class AudioSource : Behaviour
	{
		float m_Start = -1;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get { return m_Start >= 0 && clip != null && (loop || Time.time - m_Start < clip.length); } }
		public void Play() { m_Start = Time.time; }
		public void Stop() { m_Start = -1; }
	}

	public static class AudioListener
	{
		public static bool pause { get; set; }
	}

	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public sealed class AnimationState
	{
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float speed { get; set; } = 1f;
		public float length { get { return clip != null ? clip.length : 0f; } }
	}

	// Clips are added by the host (AddClip); a clip asked for by a name not added is an empty clip of length 0.
	public sealed class Animation : Behaviour
	{
		List<AnimationState> m_States = new List<AnimationState>();
		public void AddClip(AnimationClip clip, string newName) { State(newName).clip = clip; }
		public AnimationState this[string name] { get { return State(name); } }
		AnimationState State(string name)
		{
			AnimationState s = m_States.Find(x => x.name == name);
			if (s == null) m_States.Add(s = new AnimationState { name = name, clip = new AnimationClip { name = name } });
			return s;
		}
		// Nothing is animated.
		public void CrossFade(string animation) { State(animation); }
		internal override void OnCloned()
		{
			m_States = m_States.ConvertAll(s => new AnimationState { name = s.name, clip = s.clip, speed = s.speed });
		}
	}

	public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }

	public static class Handheld
	{
		// The movie is not shown: the call is written to the log.
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Debug.Log("[Handheld] PlayFullScreenMovie " + path + " (" + controlMode + ")");
			return true;
		}
	}
}
