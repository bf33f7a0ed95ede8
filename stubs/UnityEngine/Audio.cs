// Stand-in for the Unity engine (UnityEngine): AudioSource and AudioClip. Nothing is heard; a source plays
// from Play until its clip's length has passed, unless it loops.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool _playing;
		double _startTime;

		public bool isPlaying
		{
			get { return _playing && clip != null && (loop || EngineHost.time - _startTime < clip.length); }
		}

		public void Play()
		{
			_playing = true;
			_startTime = EngineHost.time;
		}

		public void Pause() { _playing = false; }

		public void Stop() { _playing = false; }
	}
}
