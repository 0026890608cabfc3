// Stand-in for the Unity engine's Animator (UnityEngine): float and trigger parameters, one layer and
// the states the scene gives it. A trigger enters its state; the state plays for its length (scaled by
// its speed parameter), fires its animation events on the components of its object, calls its
// StateMachineBehaviours on enter and exit, then returns to "Start". No bones move.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public string functionName;
        public string stringParameter;
        public float time;
    }

    public class AnimatorControllerParameter
    {
        public string name;
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        /// <summary>
        /// Only the bare state name matches here; Unity's IsName also accepts the layer-qualified
        /// path such as "Base Layer.Start".
        /// </summary>
        public bool IsName(string name) => stateName == name;
    }

    public class ScriptableObject : Object { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        public const string DefaultState = "Start";

        class State
        {
            public string name, trigger, speedParameter;
            public float length;
            public StateMachineBehaviour[] behaviours;
            public AnimationEvent[] events;
        }

        readonly List<State> states = new List<State> { new State { name = DefaultState, behaviours = new StateMachineBehaviour[0], events = new AnimationEvent[0] } };
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly List<string> triggers = new List<string>();
        readonly float[] layerWeights = { 1f };
        State current;
        float stateTime;
        int nextEvent;

        /// <summary>The scene's controller: a state entered by a trigger, its length at speed 1 and its events.</summary>
        public void AddState(string name, string trigger, float length, string speedParameter, StateMachineBehaviour[] behaviours, params AnimationEvent[] events)
        {
            states.Add(new State { name = name, trigger = trigger, length = length, speedParameter = speedParameter, behaviours = behaviours, events = events.OrderBy(e => e.time).ToArray() });
            if (speedParameter != null && !floats.ContainsKey(speedParameter)) floats[speedParameter] = 1f;
        }

        public AnimatorControllerParameter[] parameters => floats.Keys.Concat(states.Select(s => s.trigger).Where(t => t != null))
            .Select(n => new AnimatorControllerParameter { name = n }).ToArray();

        public int layerCount => layerWeights.Length;
        /// <summary>
        /// Every index gives "Base Layer" here, as there is one layer; Unity returns the name of
        /// the layer at that index.
        /// </summary>
        public string GetLayerName(int index) => "Base Layer";
        public void SetLayerWeight(int index, float weight) => layerWeights[index] = weight;

        /// <summary>
        /// A name that is not yet a parameter is added as a new one here; Unity only warns that the
        /// parameter does not exist.
        /// </summary>
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;

        public void SetTrigger(string name) { if (!triggers.Contains(name)) triggers.Add(name); }
        public void ResetTrigger(string name) => triggers.Remove(name);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            // The layer argument is ignored, and an unknown state name throws here, where Unity
            // logs a warning and stays in its current state.
            State s = states.First(st => st.name == stateName);
            Enter(s);
            stateTime = normalizedTime * s.length;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) =>
            new AnimatorStateInfo { stateName = (current ?? states[0]).name };

        internal void Tick(float dt)
        {
            if (current == null) Enter(states[0]);
            State next = states.FirstOrDefault(s => s.trigger != null && triggers.Contains(s.trigger));
            if (next != null)
            {
                triggers.Remove(next.trigger);
                Enter(next);
            }
            if (current.length <= 0) return;

            stateTime += dt * (current.speedParameter == null ? 1f : GetFloat(current.speedParameter));
            while (nextEvent < current.events.Length && current.events[nextEvent].time <= stateTime)
                Fire(current.events[nextEvent++]);
            if (stateTime >= current.length) Enter(states[0]);
        }

        void Enter(State s)
        {
            if (current != null)
                foreach (var b in current.behaviours) b.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0);
            current = s;
            stateTime = 0;
            nextEvent = 0;
            foreach (var b in s.behaviours) b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
        }

        /// <summary>Calls the event's method, with its string, on each script of this object.</summary>
        void Fire(AnimationEvent e)
        {
            foreach (var c in gameObject.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = c.GetType().GetMethod(e.functionName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
                if (m != null) SceneRunner.Guard(() => m.Invoke(c, new object[] { e.stringParameter }));
            }
        }
    }
}
