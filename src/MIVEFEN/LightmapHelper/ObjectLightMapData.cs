using System;
using UnityEngine;

namespace MIVEFEN.LightmapHelper {
	/// <summary>
	/// Snapshot of a renderer's lightmap index and scale offset, stored under the object's id.
	/// </summary>
	[Serializable]
	public class ObjectLightMapData {
		public string uniqueId;
		public int lightmapIndex = -1;
		public Vector4 lightmapScaleOffset = new Vector4(1f, 1f, 0f, 0f);

		/// <summary>
		/// ownSettings is not read: the only caller passes false. A missing renderer leaves the
		/// "no lightmap" values.
		/// </summary>
		public ObjectLightMapData(Renderer renderer, string uniqueId, bool ownSettings) {
			this.uniqueId = uniqueId;
			if (renderer) {
				lightmapIndex = renderer.lightmapIndex;
				lightmapScaleOffset = renderer.lightmapScaleOffset;
			}
		}
	}
}
