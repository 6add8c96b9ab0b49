// Stand-in for the Unity engine's Animator and StateMachineBehaviour: own code, written from the
// game scripts' calls. Parameters are typed (a Set of another type on a declared name is ignored;
// an undeclared name is declared by its first Set); triggers are consumed after one animator pass.
// There is no state graph: the host enters and leaves states (UnityStandIn.EngineHost.EnterState),
// which calls the state's behaviours as the engine would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public class AnimatorControllerParameter
    {
        public string name { get; internal set; }
        public AnimatorControllerParameterType type { get; internal set; }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        internal float len;
        public float length { get { return len; } }
    }

    public class Animator : Behaviour
    {
        readonly List<AnimatorControllerParameter> declared = new List<AnimatorControllerParameter>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal readonly List<KeyValuePair<StateMachineBehaviour, AnimatorStateInfo>> states = new List<KeyValuePair<StateMachineBehaviour, AnimatorStateInfo>>();

        /// <summary>Host side: declares a parameter as the controller asset would.</summary>
        public void AddParameter(string name, AnimatorControllerParameterType type)
        {
            if (declared.Any(p => p.name == name)) return;
            declared.Add(new AnimatorControllerParameter { name = name, type = type });
            values[name] = type == AnimatorControllerParameterType.Float ? (object)0f : type == AnimatorControllerParameterType.Int ? (object)0 : false;
        }

        public AnimatorControllerParameter[] parameters { get { return declared.ToArray(); } }

        void Set(string name, AnimatorControllerParameterType type, object value)
        {
            AnimatorControllerParameter p = declared.FirstOrDefault(x => x.name == name);
            // An undeclared name is added with the type of this Set, where Unity logs that the
            // parameter does not exist and changes nothing.
            if (p == null) { AddParameter(name, type); p = declared.Last(); }
            bool boolLike = p.type == AnimatorControllerParameterType.Bool || p.type == AnimatorControllerParameterType.Trigger;
            bool wantBool = type == AnimatorControllerParameterType.Bool || type == AnimatorControllerParameterType.Trigger;
            if (p.type != type && !(boolLike && wantBool)) return;
            values[name] = value;
        }

        object Get(string name) { object v; return values.TryGetValue(name, out v) ? v : null; }

        public void SetBool(string name, bool value) { Set(name, AnimatorControllerParameterType.Bool, value); }
        public bool GetBool(string name) { object v = Get(name); return v is bool && (bool)v; }
        public void SetFloat(string name, float value) { Set(name, AnimatorControllerParameterType.Float, value); }
        public float GetFloat(string name) { object v = Get(name); return v is float ? (float)v : 0f; }
        public void SetInteger(string name, int value) { Set(name, AnimatorControllerParameterType.Int, value); }
        public int GetInteger(string name) { object v = Get(name); return v is int ? (int)v : 0; }
        public void SetTrigger(string name) { Set(name, AnimatorControllerParameterType.Trigger, true); }

        /// <summary>One animator pass: consumes the triggers and updates the states entered.</summary>
        internal void Evaluate()
        {
            // Every trigger is cleared on each pass, used or not, where in Unity a trigger stays
            // set until a transition consumes it or ResetTrigger clears it.
            foreach (AnimatorControllerParameter p in declared)
                if (p.type == AnimatorControllerParameterType.Trigger) values[p.name] = false;
            foreach (var s in states.ToArray())
                try { s.Key.OnStateUpdate(this, s.Value, 0); } catch (Exception e) { Engine.LogException(e); }
        }

        internal void Enter(StateMachineBehaviour smb, string name, float length)
        {
            var info = new AnimatorStateInfo { stateName = name, len = length };
            states.Add(new KeyValuePair<StateMachineBehaviour, AnimatorStateInfo>(smb, info));
            try { smb.OnStateEnter(this, info, 0); } catch (Exception e) { Engine.LogException(e); }
        }

        internal void Exit(StateMachineBehaviour smb)
        {
            int i = states.FindIndex(s => s.Key == smb);
            if (i < 0) return;
            AnimatorStateInfo info = states[i].Value;
            states.RemoveAt(i);
            try { smb.OnStateExit(this, info, 0); } catch (Exception e) { Engine.LogException(e); }
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// This only constructs the object, while Unity's CreateInstance also calls Awake and
        /// OnEnable on it.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
