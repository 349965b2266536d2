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

		bool playing;

		public AudioClip clip { get; set; }

		public bool loop { get; set; }

		public float volume { get; set; } = 1f;

		public bool isPlaying
		{
			get { return playing && loop; }
		}

		public void Play()
		{
			playing = true;
			if (clip is not null)
				started.Add(clip.name);
		}

		public void Stop()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip is not null)
				started.Add(clip.name);
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			base.CopyFrom(source, map);
			AudioSource from = (AudioSource)source;
			clip = from.clip;
			loop = from.loop;
			volume = from.volume;
		}
	}
}
