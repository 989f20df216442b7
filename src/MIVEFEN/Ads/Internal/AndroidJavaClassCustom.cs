/*
 * Reaches UnityEngine.AndroidJavaClass purely by reflection and forwards CallStatic calls to one
 * instance of it per wrapper. The type and the two CallStatic method handles are looked up once
 * and shared by all wrappers. When the type cannot be found, each call returns without effect or
 * with the return type's default value.
 */
using System;
using UnityEngine;
using System.Reflection;

namespace MIVEFEN.Ads.Internal {

    class AndroidJavaClassCustom {

        private static Type type = null;
        private static MethodInfo callStaticVoidMethod;
        private static MethodInfo callStaticGenericMethod;

        object obj;

        static string LogTag {
            get {
                return "[AndroidJavaClassCustom] ";
            }
        }

        public AndroidJavaClassCustom(string className) {
            if (type == null) {
                SetType();
            }
            if (type != null) {
                obj = Activator.CreateInstance(type, className);
            }
            else {
                Logger.LogWarning(AndroidJavaClassCustom.LogTag, "Binding not loaded");
            }
        }

        /// <summary>
        /// Keeps the last public instance CallStatic found of each kind, generic definition or not.
        /// A null type leaves the statics null, so the next constructor tries the lookup again.
        /// </summary>
        void SetType() {
            var assembly = typeof(Application).Assembly;
            if (assembly != null) {
                type = assembly.GetType("UnityEngine.AndroidJavaClass");
                if (type != null) {
                    var methods = type.GetMethods(
                        BindingFlags.Public |
                        BindingFlags.Instance);
                    foreach (var method in methods) {
                        if (method.Name == "CallStatic") {
                            if (method.IsGenericMethodDefinition) {
                                callStaticGenericMethod = method;
                            }
                            else {
                                callStaticVoidMethod = method;
                            }
                        }
                    }
                }
                else {
                    Logger.LogError(AndroidJavaClassCustom.LogTag, "Cannot find AndroidJavaClass");
                }
            }
        }

        public void CallStatic(string methodName, params object[] args) {
            if (callStaticVoidMethod == null) {
                return;
            }
            // The args array is passed as the single params argument, so the Java call gets the
            // caller's arguments unchanged.
            callStaticVoidMethod.Invoke(obj, new object[] { methodName, args });
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) {
            if (callStaticGenericMethod == null) {
                // Example: with no binding, CallStatic<string> returns null and CallStatic<int>
                // returns 0.
                return default(ReturnType);
            }
            var generic = callStaticGenericMethod.MakeGenericMethod(typeof(ReturnType));
            if (generic == null) {
                return default(ReturnType);
            }

            return (ReturnType)generic.Invoke(obj, new object[] { methodName, args });
        }
    }
}
