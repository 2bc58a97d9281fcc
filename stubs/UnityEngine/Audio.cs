// A stand-in for the Unity engine: AudioClip and AudioSource as holders; a playing source stays playing for its clip's length in game time.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }
        /// <summary>A blank clip of that name and length in seconds.</summary>
        public static AudioClip Create(string name, float length) => new AudioClip { name = name, length = length };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        double playEnd = double.NegativeInfinity;
        bool playing;

        public bool isPlaying => playing && Engine.time < playEnd;
        public void Play()
        {
            if (clip == null) return;
            playing = true;
            playEnd = Engine.time + clip.length;
        }
    }
}
