/*
 * Loads classes from the Assembly-CSharp assembly by name at run time and calls into them by
 * reflection. InitModule creates the single module instance, kept both as an object and as its
 * IAdSetter view. RunMethod invokes methods on that instance, while GetClass and HookUpDelegate
 * work on any named class. InitModule must run first for RunMethod and GetModuleIAdSetter to do
 * anything.
 */
using System;
using System.Reflection;

namespace MIVEFEN.Ads.Internal {
    class ModuleManager {

        private static string LogTag = "[MIVEFENAdsModuleManager] ";

        private static System.Object classInstance = null;
        private static IAdSetter adSetter = null;

        public static bool InitModule(string moduleManagerClassName) {
            Type classType = Type.GetType(moduleManagerClassName + ", Assembly-CSharp, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null");
            // Only the first successful call creates the instance; later calls, even with a valid
            // name, take the failure path and return false. The class must implement IAdSetter and
            // have a public parameterless constructor.
            if (classType != null && classInstance == null) {
                classInstance = Activator.CreateInstance(classType, new object[] { });
                adSetter = (IAdSetter)classInstance;
                Logger.Log(LogTag, "Init of module: " + moduleManagerClassName + " success.");
                return true;
            }
            else {
                Logger.LogError(LogTag, "Init of module: " + moduleManagerClassName + " failed.");
                return false;
            }
        }

        public static IAdSetter GetModuleIAdSetter() {
            return adSetter;
        }

        public static T GetClass<T>(string className)
        {
            Type classType = Type.GetType(className + ", Assembly-CSharp, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null");
            // The class must exist in Assembly-CSharp, have a public parameterless constructor and
            // be assignable to T, or this throws.
            var c = Activator.CreateInstance(classType, new object[] { });
            return (T) c;
        }
        
        /// <summary>
        /// The classInstance parameter hides the static field, so the handler is bound to the
        /// caller's object and not to the module instance. The add accessor is invoked with a null
        /// target, so the event must be static.
        /// </summary>
        public static void HookUpDelegate(string className, string eventName, Action functionDelegate, Object classInstance) {
            Type classType = Type.GetType(className + ", Assembly-CSharp, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null");
            
            EventInfo evt = classType.GetEvent(eventName);
            Type delegateType = evt.EventHandlerType;
            MethodInfo mi = GetMethodInfo(functionDelegate);
            Delegate del = Delegate.CreateDelegate(delegateType, classInstance, mi);
            MethodInfo addHandler = evt.GetAddMethod();
            Object[] addHandlerArgs = { del };
            addHandler.Invoke(null, addHandlerArgs);
            Type returnType = GetDelegateReturnType(delegateType);
            // We know that we want a function with no return type.  This should be typeof(void)
            if (returnType != typeof(void)) {
                throw new ApplicationException("Delegate has a return type.");
            }
        }

        private static MethodInfo GetMethodInfo(Action a) {
            return a.Method;
        }

        private static Type GetDelegateReturnType(Type d) {
            // Check that this delegate inherits from MulticastDelegate
            if ((d.BaseType != typeof(MulticastDelegate))) {
                throw new ApplicationException("Not a delegate.");
            }

            // Get the methodinfo object for the delegates .invoke method
            MethodInfo invokeMethod = d.GetMethod("Invoke");
            if (invokeMethod == null) {
                throw new ApplicationException("Not a delegate.");
            }

            // Return info about delegate's return type
            return invokeMethod.ReturnType;
        }

        public static void RunMethod(string moduleManagerClassName, string methodName, System.Object[] parameters = null) {

            Type classType = Type.GetType(moduleManagerClassName + ", Assembly-CSharp, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null");
            if (classType == null) {
                Logger.Log(LogTag, "Type for class name " + moduleManagerClassName + " not found. Abortning invoke method " + methodName);
                return;
            }
            
            // GetMethod finds public methods only and throws AmbiguousMatchException when the name
            // is overloaded.
            MethodInfo method = classType.GetMethod(methodName);
            if (method == null) {
                Logger.Log(LogTag, "Method " + methodName + " for class name " + moduleManagerClassName + " not found. Abortning invoke.");
                return;
            }
            
            if (classInstance == null) {
                Logger.Log(LogTag, "Internal error while method run.");
                return;
            }
            
            // The target is the module instance, whatever class the method was found on. A static
            // method ignores the target, and null parameters call a parameterless method.
            method.Invoke(classInstance, parameters);
        }
    }
}
