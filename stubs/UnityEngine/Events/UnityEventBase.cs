// Stand-in for Unity's UnityEngine.Events.UnityEventBase: the persistent listeners a scene or prefab wires in the
// editor (copied with the object by Instantiate) and the runtime listeners added by code (not copied). Invoke
// calls the persistent ones first, then the runtime ones, as Unity does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        // One listener wired in the editor: a public method called by name on target, with fixed arguments, or
        // with the event's own arguments when none are given and the method takes them.
        [Serializable]
        public class PersistentCall
        {
            public Object target;
            public string methodName;
            public List<Argument> arguments;
        }

        // One fixed argument, kept in fields Instantiate copies (an Object is remapped into the copy): an engine
        // object, or a string, number, bool or enum stored as invariant text with its type's name.
        [Serializable]
        public class Argument
        {
            public Object objectValue;
            public string text;
            public string typeName;

            public object Value
            {
                get
                {
                    if (typeName == null)
                    {
                        return objectValue;
                    }
                    Type type = Type.GetType(typeName);
                    return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                }
            }
        }

        [SerializeField]
        private List<PersistentCall> m_PersistentCalls;

        [NonSerialized]
        private List<Delegate> m_RuntimeCalls;

        // Stand-in only: what wiring a listener in Unity's inspector does.
        public void AddPersistentListener(Object target, string methodName, params object[] arguments)
        {
            if (m_PersistentCalls == null)
            {
                m_PersistentCalls = new List<PersistentCall>();
            }
            PersistentCall call = new PersistentCall { target = target, methodName = methodName, arguments = new List<Argument>() };
            foreach (object argument in arguments)
            {
                Argument stored = new Argument { objectValue = argument as Object };
                if (argument != null && !(argument is Object))
                {
                    stored.text = Convert.ToString(argument, CultureInfo.InvariantCulture);
                    stored.typeName = argument.GetType().AssemblyQualifiedName;
                }
                call.arguments.Add(stored);
            }
            m_PersistentCalls.Add(call);
        }

        public void RemoveAllListeners()
        {
            m_RuntimeCalls = null;
        }

        protected void AddCall(Delegate call)
        {
            if (m_RuntimeCalls == null)
            {
                m_RuntimeCalls = new List<Delegate>();
            }
            m_RuntimeCalls.Add(call);
        }

        protected void RemoveCall(Delegate call)
        {
            if (m_RuntimeCalls != null)
            {
                m_RuntimeCalls.Remove(call);
            }
        }

        // Calls the persistent listeners with the event's arguments and returns the runtime ones to call after
        // (a snapshot, so listeners may add or remove listeners while the event runs).
        protected Delegate[] InvokePersistent(object[] eventArgs)
        {
            if (m_PersistentCalls != null)
            {
                foreach (PersistentCall call in m_PersistentCalls.ToArray())
                {
                    // A destroyed or missing target is skipped, as Unity does.
                    if (call.target == null)
                    {
                        continue;
                    }
                    object[] args = call.arguments != null && call.arguments.Count > 0 ? call.arguments.ConvertAll(a => a.Value).ToArray() : null;
                    MethodInfo method = args != null ? FindMethod(call, args) : FindMethod(call, eventArgs);
                    if (method != null && args == null && method.GetParameters().Length > 0)
                    {
                        args = eventArgs;
                    }
                    if (method == null)
                    {
                        method = FindMethod(call, new object[0]);
                    }
                    if (method == null)
                    {
                        throw new MissingMethodException(call.target.GetType().Name, call.methodName);
                    }
                    method.Invoke(call.target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length > 0 ? args : null, null);
                }
            }
            return m_RuntimeCalls == null ? new Delegate[0] : m_RuntimeCalls.ToArray();
        }

        private static MethodInfo FindMethod(PersistentCall call, object[] args)
        {
            foreach (MethodInfo method in call.target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (method.Name != call.methodName)
                {
                    continue;
                }
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length != args.Length)
                {
                    continue;
                }
                bool fits = true;
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i] != null && !parameters[i].ParameterType.IsInstanceOfType(args[i]))
                    {
                        fits = false;
                    }
                }
                if (fits)
                {
                    return method;
                }
            }
            return null;
        }
    }
}
