// Stand-in for the Unity engine: silent audio; AudioSource.started logs the clip names played (stand-in only).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		AudioClip()
		{
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { objectName = name };
		}
	}

	public class AudioSource : Behaviour
	{
		public static readonly List<string> started = new List<string>();

		public AudioClip clip { get; set; }

		public bool loop { get; set; }

		public void Play()
		{
			if (clip is not null)
				started.Add(clip.name);
		}

		public void Stop()
		{
		}
	}
}
