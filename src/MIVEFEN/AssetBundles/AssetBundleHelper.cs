using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace MIVEFEN.AssetBundles {

	/// <summary>
	/// Misc. asset-management and resource-loading funcs
	/// </summary>
	public static class AssetBundleHelper {

		// Readable array string
		public static string ToPrintableString<T>(T[] collection, bool vertical = false) {
			// Null and empty arrays both print as "[]", so the two cases cannot be told apart in
			// the output.
			int countIn = collection == null ? 0 : collection.Length;
			if (countIn > 0) {
				var sb = new StringBuilder();
				sb.Append('{');
				if (vertical) {
					sb.Append('\n').Append('\t');
				}
				// The first element is written before the loop so that separators only go between
				// elements; one element {a} gets no comma.
				sb.Append(collection[0]);
				for (int i = 1; i < countIn; i++) {
					sb.Append(',');
					if (vertical) {
						sb.Append('\n').Append('\t');
					} else {
						sb.Append(' ');
					}
					sb.Append(collection[i]);
				}
				if (vertical) {
					sb.Append('\n');
				}
				sb.Append('}');
				return sb.ToString();
			}
			// Returns square brackets even though non-empty arrays use braces, so an empty array
			// looks like an empty list.
			return "[]";
		}

		// Readable List<T> string
		public static string ToPrintableString<T>(List<T> collection, bool vertical = false) {
			int countIn = collection == null ? 0 : collection.Count;
			if (countIn > 0) {
				var sb = new StringBuilder();
				sb.Append('[');
				if (vertical) {
					sb.Append('\n').Append('\t');
				}
				// Same layout as the array overload, but with square brackets; with vertical set,
				// [a, b] becomes "[\n\ta,\n\tb\n]".
				sb.Append(collection[0]);
				for (int i = 1; i < countIn; i++) {
					sb.Append(',');
					if (vertical) {
						sb.Append('\n').Append('\t');
					} else {
						sb.Append(' ');
					}
					sb.Append(collection[i]);
				}
				if (vertical) {
					sb.Append('\n');
				}
				sb.Append(']');
				return sb.ToString();
			}
			return "[]";
		}

		// generic logic script with no assets or anything
		public static T SpawnScriptInstance<T>(Transform anchor) where T : Component {
			// The GameObject is named after the component type's full name, which makes it easy to
			// find in the hierarchy.
			GameObject go = new GameObject(typeof(T).ToString());
			go.transform.parent = anchor;
			return go.AddComponent<T>();
		}

		// load prefab and assign it to an object hierarchy and move it there
		public static GameObject SpawnLocal(Object prefab, Transform anchor, Vector3 pos = default(Vector3)) {
			GameObject go = Object.Instantiate(prefab) as GameObject;
			if (anchor != null) { // - - - parent if applicable
				// Assigning parent keeps the world position, so localPosition is set afterwards to
				// place the object relative to the anchor.
				go.transform.parent = anchor;
			}
			// With no anchor, localPosition is the same as world position.
			go.transform.localPosition = pos;
			return go;
		}

		// load prefab and assign it to an object hierarchy and move it there
		public static GameObject SpawnLocal(string prefabPath, Transform anchor, Vector3 pos = default(Vector3)) {
			Object prefab = Resources.Load(prefabPath);
			// A missing resource returns null here rather than throwing inside Instantiate.
			if (!prefab) {
				return null;
			} // - - - if
			return SpawnLocal(prefab, anchor, pos);
		}

		// local spawn with component return
		public static T SpawnLocal<T>(Object prefab, Transform anchor, Vector3 pos = default(Vector3)) where T : Component {
			// Throws if the prefab path failed to load, because the null GameObject from the
			// string overload is dereferenced.
			return SpawnLocal(prefab, anchor, pos).GetComponent<T>();
		} // ---------

		// local spawn with component return
		public static T SpawnLocal<T>(string prefabPath, Transform anchor, Vector3 pos = default(Vector3)) where T : Component {
			return SpawnLocal(prefabPath, anchor, pos).GetComponent<T>();
		} // ---------

		// load prefab and position it, return its central component
		public static T Spawn<T>(string prefabPath, Vector3 pos = default(Vector3)) where T : Component {
			Object prefab = Resources.Load(prefabPath);
			if (!prefab) {
				return null;
			} // - - - if
			return Spawn<T>(prefab, pos);
		} // ---------

		// load prefab and position it, return its central component
		public static T Spawn<T>(Object prefab, Vector3 pos = default(Vector3)) where T : Component {
			// The as-cast yields null for a non-GameObject prefab, and then the position
			// assignment throws.
			GameObject obj = Object.Instantiate(prefab) as GameObject;
			obj.transform.position = pos;
			return obj.GetComponent<T>();
		} // ---------

		// local spawn with component return
		public static T Spawn<T>(string prefabPath, Transform spawnPoint) where T : Component {
			Object prefab = Resources.Load(prefabPath);
			if (!prefab) {
				return null;
			} // - - - if
			return Spawn<T>(prefab, spawnPoint);
		} // ---------

		// local spawn with component return
		public static T Spawn<T>(Object prefab, Transform spawnPoint) where T : Component {
			GameObject obj = Object.Instantiate(prefab) as GameObject;
			// Copies both position and rotation from the spawn point; scale and parent are left as
			// instantiated.
			obj.transform.position = spawnPoint.position;
			obj.transform.rotation = spawnPoint.rotation;
			return obj.GetComponent<T>();
		} // ---------

		// load prefab and position it, return its gameobject for convenience
		public static GameObject Spawn(string prefabPath, Vector3 pos = default(Vector3)) {
			Object prefab = Resources.Load(prefabPath);
			if (!prefab) {
				return null;
			} // - - - if

			GameObject go = Object.Instantiate(prefab) as GameObject;
			// Unlike the typed overloads, a non-GameObject prefab gives null here instead of an
			// exception.
			if (go != null) {
				go.transform.position = pos;
			}
			return go;
		} // ---------

		// load prefab and position it, return its gameobject for convenience
		public static GameObject Spawn(Object prefab, Vector3 pos = default(Vector3)) {
			GameObject go = Object.Instantiate(prefab) as GameObject;
			if (go != null) {
				go.transform.position = pos;
			}
			return go;
		} // ---------

	} // AssetBundleHelper

} // ns
