// Stand-in for UnityEngine's Animator, AnimatorStateInfo and StateMachineBehaviour: records its
// parameters and replays host-set animation events and state behaviours.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Records parameters. States are names: a trigger enters the state of the same
    /// name, enabling enters <see cref="DefaultState"/>. Entering a state calls its behaviours'
    /// OnStateEnter and, after each event's (scaled) time, sends the event's method to this
    /// object's components, unless another state was entered meanwhile.
    /// </summary>
    public class Animator : Behaviour
    {
        private static readonly Dictionary<int, string> _names = new Dictionary<int, string>();
        private readonly Dictionary<string, List<(float Time, string Method)>> _events = new Dictionary<string, List<(float, string)>>();
        private readonly Dictionary<string, List<StateMachineBehaviour>> _behaviours = new Dictionary<string, List<StateMachineBehaviour>>();
        private int _entries;

        /// <summary>
        /// Entered each time the animator is enabled (null: none).
        /// </summary>
        public string DefaultState;

        public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();

        public string CurrentState { get; private set; }

        /// <summary>
        /// A stable id for the name; the name can be looked up again from it.
        /// </summary>
        public static int StringToHash(string name)
        {
            int hash = unchecked((int)2166136261);
            foreach (char c in name)
                hash = unchecked((hash ^ c) * 16777619);
            _names[hash] = name;
            return hash;
        }

        private static string NameOf(int id) => _names.TryGetValue(id, out string name) ? name : id.ToString();

        public void SetInteger(int id, int value) => Parameters[NameOf(id)] = value;

        public void SetTrigger(int id) => Play(NameOf(id));

        public void Play(string stateName)
        {
            CurrentState = stateName;
            int entry = ++_entries;
            if (_behaviours.TryGetValue(stateName, out List<StateMachineBehaviour> behaviours))
                behaviours.ForEach(b => b.OnStateEnter(this, new AnimatorStateInfo(), 0));
            if (_on && _events.TryGetValue(stateName, out List<(float Time, string Method)> events))
                events.ForEach(e => EngineHost.StartCoroutine(this, Event(entry, e.Time, e.Method)));
        }

        /// <summary>
        /// Host: after entering the state, sends methodName after time seconds.
        /// </summary>
        public void AddEvent(string state, float time, string methodName)
        {
            if (!_events.ContainsKey(state))
                _events[state] = new List<(float, string)>();
            _events[state].Add((time, methodName));
        }

        /// <summary>
        /// Host: a behaviour told when the state is entered.
        /// </summary>
        public void AddBehaviour(string state, StateMachineBehaviour behaviour)
        {
            if (!_behaviours.ContainsKey(state))
                _behaviours[state] = new List<StateMachineBehaviour>();
            _behaviours[state].Add(behaviour);
        }

        private IEnumerator Event(int entry, float time, string method)
        {
            yield return new WaitForSeconds(time);
            if (entry == _entries)
                SendMessage(method);
        }

        private void OnEnable()
        {
            if (DefaultState != null)
                Play(DefaultState);
        }
    }

    public struct AnimatorStateInfo
    {
    }

    /// <summary>
    /// Script attached to an animator state.
    /// </summary>
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
