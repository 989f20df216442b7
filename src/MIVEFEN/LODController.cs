/*
 * Collects the LODGroup components under an object and forces them all to one LOD level, clamped
 * to each group's range. LODController fills its list and the highest LOD count in Reset. Unity
 * calls Reset in the editor, and Awake calls it when the list is null. ForceLOD then reads the
 * debug forceLevel field. TransformHolder only stores a name with a position, rotation and scale.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace MIVEFEN {
	
	[System.Serializable]
	public class TransformHolder {
		public string name;  
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 scale;
	}

	public class LODChanger : MonoBehaviour {
		public uint lodLevel;
		public string path = "Assets/Prefabs/";
		
		private void InstantiateNewObjects() {
		}
		
		public void ChangeLodLevel() {
			InstantiateNewObjects();
		}
	}


	public class LODController : MonoBehaviour {
		List<LODGroup> lodGroups;
		
		/// <summary>
		/// Largest lodCount among the collected groups; 0 when none were found.
		/// </summary>
		int maxLODLevel;
		#region Debug
		[HideInInspector]
		public int forceLevel;
		#endregion
		
		/// <summary>
		/// lodGroups is filled only here; Reset runs in the editor, and from Awake when the list
		/// is null at runtime.
		/// </summary>
		private void Awake() {
			if ( lodGroups == null ) {
				Reset();
			}
		}
		
		private void Reset() {
			if ( lodGroups == null ) {
				lodGroups = new List<LODGroup>();
			} else {
				lodGroups.Clear();
			}
			
			maxLODLevel = 0;
			// This new list replaces the cleared one. It also holds this object's own LODGroup, if
			// it has one.
			lodGroups = GetComponentsInChildren<LODGroup>().ToList();
			for (int i = 0; i < lodGroups.Count; i++) {
				if ( lodGroups[i].lodCount > maxLODLevel ) {
					maxLODLevel = lodGroups[i].lodCount;
				}
			}
		}
		
		public LODGroup GetLODGroup(int index) {
			return lodGroups[index];
		}
		
		public int GetLODGroupsCount() {
			return lodGroups.Count;
		}
		
		public int GetMaxLODLevel() {
			return maxLODLevel;
		}
		
		/// <summary>
		/// Clamps forceLevel per group. Example: with forceLevel 5, a group of 3 levels gets
		/// ForceLOD(2) and one of 6 gets ForceLOD(5). A negative forceLevel passes through
		/// unchanged, since any lodCount exceeds it. The middle branch is reached only by a group
		/// with lodCount 0 when forceLevel is 0.
		/// </summary>
		public void ForceLOD() {
			for (int i = 0; i < lodGroups.Count; i++) {
				if ( lodGroups[i].lodCount > forceLevel ) {
					lodGroups[i].ForceLOD(forceLevel);
				} else if ( forceLevel <= 0 ) {
					lodGroups[i].ForceLOD(0);
				} else if ( forceLevel >= lodGroups[i].lodCount ) {
					lodGroups[i].ForceLOD(lodGroups[i].lodCount - 1);
				}
			}
		}
	}
}
