// Stand-in for the Unity engine, written from this project's calls: an animator that keeps its
// parameters and, when the host lays out a controller, moves between named states and calls
// their StateMachineBehaviours. Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class StateMachineBehaviour
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // Handed to the behaviours, which read nothing from it.
    public struct AnimatorStateInfo { }

    // A named state with its behaviours; with a length, it goes on to the next state after that
    // much scaled time.
    public class AnimatorState
    {
        public string name;
        public float length;
        public string next;
        public StateMachineBehaviour[] behaviours;
    }

    // The host's layout of states; the first is the default.
    public class AnimatorController
    {
        public readonly List<AnimatorState> states = new List<AnimatorState>();

        public AnimatorController State(string name, float length, string next, params StateMachineBehaviour[] behaviours)
        {
            states.Add(new AnimatorState { name = name, length = length, next = next, behaviours = behaviours });
            return this;
        }
    }

    public class Animator : Behaviour
    {
        public AnimatorController runtimeAnimatorController;
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private HashSet<string> triggers = new HashSet<string>();
        private AnimatorState current;
        private bool enteredByBool;
        private float timeInState;

        public string currentStateName => current?.name;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetTrigger(string name) => triggers.Add(name);

        internal override void Cloned()
        {
            bools = new Dictionary<string, bool>(bools);
            triggers = new HashSet<string>(triggers);
            current = null;
        }

        private AnimatorState Named(string name) => runtimeAnimatorController.states.FirstOrDefault(s => s.name == name);

        internal void Step()
        {
            if (runtimeAnimatorController == null || runtimeAnimatorController.states.Count == 0)
            {
                return;
            }
            AnimatorState first = runtimeAnimatorController.states[0];
            if (current == null)
            {
                Enter(first, false);
            }
            else
            {
                timeInState += Time.deltaTime;
                // Here a trigger moves straight into the state of the same name, and from the
                // first state a true bool does the same; Unity instead reads these as parameters
                // of transitions laid out in the controller.
                string trigger = triggers.FirstOrDefault(t => Named(t) != null);
                AnimatorState byBool = current == first ? runtimeAnimatorController.states.FirstOrDefault(s => GetBool(s.name)) : null;
                if (trigger != null)
                {
                    triggers.Remove(trigger);
                    Enter(Named(trigger), false);
                }
                else if (byBool != null)
                {
                    Enter(byBool, true);
                }
                else if (enteredByBool && !GetBool(current.name))
                {
                    Enter(first, false);
                }
                else if (current.length > 0f && timeInState >= current.length && Named(current.next) != null)
                {
                    Enter(Named(current.next), false);
                }
            }
            foreach (StateMachineBehaviour b in current.behaviours)
            {
                b.OnStateUpdate(this, default, 0);
            }
        }

        private void Enter(AnimatorState state, bool byBool)
        {
            if (current != null)
            {
                foreach (StateMachineBehaviour b in current.behaviours)
                {
                    b.OnStateExit(this, default, 0);
                }
            }
            current = state;
            enteredByBool = byBool;
            timeInState = 0f;
            foreach (StateMachineBehaviour b in state.behaviours)
            {
                b.OnStateEnter(this, default, 0);
            }
        }
    }
}
