/*
 * Keeps per-object lightmap data. For objects marked as users of a baked template mesh, it swaps
 * in a mesh generated on a template setter and clears the renderer's lightmap assignment. Awake
 * runs Refresh, whose only active case is BakedTemplateMeshUser. That case reads templateSetter's
 * generatedMeshes at generatedMeshNo, so the template must hold that many meshes. The editor Reset
 * caches the Renderer and stores its current lightmap data as defaultLightmapSettings under the
 * object's unique ID. ApplyForRenderers runs the same refresh on other setters and then removes
 * those components.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MIVEFEN.LightmapHelper {
	public class LightmapSetter : MonoBehaviour {
		
		#region Inner types
		public enum ColorPolicy  {
			Copy,
			Remove,
			Replace
		}
		
		public enum LightmapObjectType {
			None = 0,
			NonTemplate = 10,
			Template = 20,
			LightmapUser = 40,
			BakedTemplateMeshUser = 50
		}
		
		public enum MaterialType {
			None = 0,
			Atlas = 1,
			Palm = 2,
			Road = 3,
			Overpass = 4
		}
		
		public enum LightmapSettingsSource {
			Own = 0,
			Other = 1
		}
		#endregion
		
        #region public properties
		// Color copy settings
		public ColorPolicy vertexColorPolicy = ColorPolicy.Copy;
		public string uniqueId;
		public LightmapObjectType lightmapObjectType = LightmapObjectType.None;
		
		public Renderer thisRenderer;
		
		public LightmapSetter templateSetter;
		
		public List<Mesh> sourceMeshes = new List<Mesh>();
		public List<Mesh> generatedMeshes = new List<Mesh>();
		/// <summary>
		/// Index into templateSetter's generatedMeshes used by Refresh; it must be below that
		/// list's count.
		/// </summary>
		public int generatedMeshNo = 0;
		
		public string meshNameSuffix = "light";
		public bool changeMesh = true;
		public List<int> usedMatsNo = new List<int>{ 0 };
		public MeshFilter thisMeshFilter;
		
		[HideInInspector]
		public Vector4 lastOffset;
		#endregion
		#region public serialized (directly to file) properties
		[SerializeField]
		public ObjectLightMapData lightmapSettings;
		
		[SerializeField]
		public ObjectLightMapData defaultLightmapSettings;
		#endregion
		
		// Target lightmap object settings
		
		// - Target renderer for source
		public LightmapSetter.LightmapSettingsSource lightmapSource = LightmapSettingsSource.Other;
		public Renderer templateRenderer;
		public LightmapSetter.MaterialType materialType = LightmapSetter.MaterialType.None;
		
		#region publics
		public string GetUniqueID() {
			return GetOrCreateUniqueID();
		}
		public void SetUniqueID(string newID) {
			uniqueId = newID;
		}

		/// <summary>
		/// Calls CreateNewGUID when uniqueId is null or empty, then returns uniqueId as it then
		/// stands.
		/// </summary>
		string GetOrCreateUniqueID() {
			if (string.IsNullOrEmpty(uniqueId)) {
				CreateNewGUID();
			}
			return uniqueId;
		}

		void CreateNewGUID() {
		}
		#endregion
		
		void Awake() {
			Refresh();
		}
		
		void Refresh() {
			switch ( lightmapObjectType ) {
				case LightmapObjectType.LightmapUser: {
					break;
				}
				case LightmapObjectType.BakedTemplateMeshUser: {
					thisMeshFilter.mesh = templateSetter.GetGeneratedMesh(generatedMeshNo);
					ResetDefaultLightmap();
					break;
				}
				default: {
					break;
				}
			}
		}
		
		public Mesh GetGeneratedMesh(int index) {
			return generatedMeshes[index];
		}
		
		public Renderer GetThisRenderer() {
			if ( !thisRenderer ) { 
				thisRenderer = GetComponent<Renderer>();
			}
			return thisRenderer;
		}
		
		/// <summary>
		/// Each element is refreshed before its component is destroyed; destroying it first would
		/// leave nothing to refresh. DestroyImmediate removes only the LightmapSetter component,
		/// not its GameObject.
		/// </summary>
		public void ApplyForRenderers(List<LightmapSetter> elements) {
			foreach( var e in elements ) {
				e.ApplyBuildSettings();
				DestroyImmediate(e);
			}
		}
		
		void ApplyBuildSettings() {
			Refresh();
		}

		void Reset() {
			GetRenderer();
		}
		
		/// <summary>
		/// Reads thisRenderer without the lazy lookup, so thisRenderer must already be assigned,
		/// for example through Reset or GetThisRenderer.
		/// </summary>
		public Vector4 GetLightmapOffset() {
			return thisRenderer.lightmapScaleOffset;
		}
		
		private void GetRenderer() {
			if ( !thisRenderer ) { 
				thisRenderer = GetComponent<Renderer>();
			}
			lightmapSource = LightmapSettingsSource.Other;
			// Snapshots the renderer's current lightmap data. GetUniqueID first calls
			// CreateNewGUID if no ID is set.
			defaultLightmapSettings = new ObjectLightMapData(thisRenderer, GetUniqueID(), false);
		}

        #region ContextMenu reset target
        [ContextMenu("ResetDefaultLightmap")]
		public void ResetDefaultLightmap() {
			if ( !thisRenderer ) { 
				thisRenderer = GetComponent<Renderer>();
			}
			// Index -1 leaves the renderer with no lightmap. Scale (1,1) with offset (0,0) leaves
			// lightmap UVs untransformed.
			thisRenderer.lightmapIndex = -1;
			thisRenderer.lightmapScaleOffset = new Vector4(1f, 1f, 0f, 0f);
		}
        #endregion

        #region Add Source Mesh
        /// <summary>
        /// Adds the mesh only if it is absent, and returns its index either way. Example: with
        /// sourceMeshes [A, B], passing B returns 1 and leaves the list unchanged; passing C
        /// appends it and returns 2.
        /// </summary>
        int TryAddSourceMesh(Mesh sharedMesh) {
			int index = sourceMeshes.IndexOf(sharedMesh);
			if ( index == -1 ) {
				sourceMeshes.Add(sharedMesh);
				return sourceMeshes.Count -1;
			}
			return index;
		}
        #endregion
	}
}
