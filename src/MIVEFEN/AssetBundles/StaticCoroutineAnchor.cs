/*
 * Gives static code a MonoBehaviour to run coroutines on. The static constructor creates a root
 * GameObject with this component the first time the type is used and keeps it across scene loads.
 * StartCoroWithCallback wraps a routine so the callback runs after it finishes. The static helpers
 * do nothing, or return null, once the instance is destroyed.
 */
using System;
using System.Collections;
using Object = UnityEngine.Object;
using UnityEngine;

namespace MIVEFEN.AssetBundles {
	public class StaticCoroutineAnchor : MonoBehaviour {

		public static StaticCoroutineAnchor instance;
		static StaticCoroutineAnchor() {
			// A null anchor leaves the new object at the scene root.
			instance = AssetBundleHelper.SpawnScriptInstance<StaticCoroutineAnchor>(null);
			Object.DontDestroyOnLoad(instance.gameObject);
		}

		public void SetParent(Transform parent) {
			transform.parent = parent;
		}

		public static Coroutine StartCoro(IEnumerator coro) {
			if (instance) {
				return instance.StartCoroutine(coro);
			}
			return null;
		}

		public static Coroutine StartCoroWithCallback(IEnumerator coro, Action onComplete) {
			if (instance) {
				return instance.StartCoroutine(instance.CoroutineWithCallback(coro, onComplete));
			}
			return null;
		}

		IEnumerator CoroutineWithCallback(IEnumerator coro, Action onComplete) {
			// The callback runs only if this wrapper reaches its end, after the inner coroutine
			// finishes.
			yield return StartCoroutine(coro);
			if (onComplete != null) {
				onComplete();
			}
		}

		public static void StopCoro(Coroutine coro) {
			if (instance && coro != null) {
				instance.StopCoroutine(coro);
			}
		}

		private void OnDestroy() {
			StopAllCoroutines();
		}
	} //  StaticCoroutineAnchor

} // ns
