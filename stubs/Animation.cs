// Stand-in for Unity's legacy Animation and its audio (Animation, AnimationEvent, WrapMode,
// AudioSource, AudioClip). Clips are only names, lengths and events: nothing is drawn or heard,
// but play time runs out as it would. AddClip, CurrentClip, OneShots and the AudioClip constructor
// are the host side.
namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2 }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public string stringParameter;
    }

    public class Animation : Behaviour
    {
        class Clip
        {
            public float length;
            public WrapMode wrapMode;
            public AnimationEvent[] events;
        }

        private Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        private Clip current;
        private float time;

        public string CurrentClip { get; private set; }
        public bool isPlaying { get; private set; }

        public void AddClip(string name, float length, WrapMode wrapMode, params AnimationEvent[] events)
        {
            clips[name] = new Clip { length = length, wrapMode = wrapMode, events = events };
        }

        /// <summary>
        /// The clip switches at once with no blend, unlike Unity's CrossFade, which fades from the
        /// old clip to the new one over a short time.
        /// </summary>
        public void CrossFade(string animation)
        {
            if (!clips.TryGetValue(animation, out Clip clip))
            {
                Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
                return;
            }
            current = clip;
            CurrentClip = animation;
            time = 0;
            isPlaying = true;
        }

        // Fires through SendMessage each event that play time passes, on every loop.
        internal void Advance(float deltaTime)
        {
            if (!isPlaying)
            {
                return;
            }
            Clip clip = current;
            float from = time;
            time += deltaTime;
            while (true)
            {
                foreach (AnimationEvent e in clip.events.Where(p => p.time > from && p.time <= Math.Min(time, clip.length)))
                {
                    gameObject.SendMessage(e.functionName, e.stringParameter);
                }
                if (current != clip || time < clip.length)
                {
                    return;
                }
                if (clip.wrapMode != WrapMode.Loop)
                {
                    time = clip.length;
                    isPlaying = false;
                    return;
                }
                time -= clip.length;
                from = 0;
            }
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        private bool playing;
        private float time;
        private List<(AudioClip clip, float left)> shots = new List<(AudioClip, float)>();

        public bool isPlaying { get { return playing || shots.Count > 0; } }
        public string[] OneShots { get { return shots.Select(p => p.clip.name).ToArray(); } }

        public void Play()
        {
            time = 0;
            playing = clip != null;
        }

        public void Stop()
        {
            playing = false;
            shots.Clear();
        }

        // Plays over the clip without replacing it.
        public void PlayOneShot(AudioClip clip)
        {
            shots.Add((clip, clip.length / pitch));
        }

        internal void Advance(float deltaTime)
        {
            shots = shots.Select(p => (p.clip, p.left - deltaTime)).Where(p => p.Item2 > 0).ToList();
            if (!playing)
            {
                return;
            }
            time += deltaTime * pitch;
            if (time >= clip.length)
            {
                playing = loop;
                time %= clip.length;
            }
        }
    }
}
