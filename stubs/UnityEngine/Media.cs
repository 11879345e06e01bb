// Stand-in for the Unity engine: sprites, clips, sound and a plain animator of named states, written
// from the game's calls. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AnimationClip : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying;

        /// <summary>
        /// Only marks the source as playing, and the flag is never cleared; Unity plays the clip
        /// and clears isPlaying when it ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        /// <summary>
        /// Matches the bare state name only, while Unity also accepts the layer-qualified name.
        /// </summary>
        public bool IsName(string name) { return state == name; }
    }

    public class StateMachineBehaviour
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        internal class Transition
        {
            public string from, to, boolName;
            public bool value;
            public float after;
        }

        internal string state = "";
        internal float stateTime;
        internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal List<Transition> transitions = new List<Transition>();
        internal Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        internal List<string> exited = new List<string>();

        public void Play(string name)
        {
            if (name == state) return;
            exited.Add(state);
            state = name;
            stateTime = 0;
        }

        public void SetBool(string name, bool value) { bools[name] = value; }

        /// <summary>
        /// The layer index is ignored and the stub keeps one state, while Unity reports the given
        /// layer's state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = state };
        }

        internal void Tick(float dt)
        {
            stateTime += dt;
            foreach (Transition t in transitions)
            {
                bool value;
                if (t.from == state && (t.boolName != null ? bools.TryGetValue(t.boolName, out value) && value == t.value : stateTime >= t.after))
                {
                    Play(t.to);
                    break;
                }
            }
            List<string> left = exited;
            exited = new List<string>();
            foreach (string s in left)
            {
                List<StateMachineBehaviour> list;
                if (behaviours.TryGetValue(s, out list))
                    foreach (StateMachineBehaviour b in list)
                        Engine.Guard(() => b.OnStateExit(this, new AnimatorStateInfo { state = s }, 0), b.GetType().Name + ".OnStateExit");
            }
        }

        internal override void OnCloned()
        {
            bools = new Dictionary<string, bool>(bools);
            exited = new List<string>();
        }
    }
}
