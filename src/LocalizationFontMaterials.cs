/*
 * ScriptableObject that sets one texture as mainTexture on each material in its list.
 */
using UnityEngine;

public class LocalizationFontMaterials : ScriptableObject {
	public Material[] materials;

	public void SetFontTexture(Texture tex) {
		foreach (var material in materials) {
			material.mainTexture = tex;	
		}
	}
}
