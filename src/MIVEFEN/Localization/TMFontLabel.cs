/*
 * Gives a TextMesh the font that LocalizationManager reports as current, or Unity's built-in Arial
 * when there is none. Start applies it once, and Refresh can be called again to reapply it.
 * TMLocalizedLabel extends Refresh to set the text as well.
 */
using UnityEngine;

namespace MIVEFEN.Localization {
	public class TMFontLabel : MonoBehaviour, IFontLabel {
		#region Serialized Fields
		[SerializeField]
		protected TextMesh display;
		#endregion


		#region Properties
		public TextMesh Display {
			get { return display; }
		}
		#endregion


		#region Unity
		void Start() {
			Refresh();
		}
		#endregion
		#region API
		public virtual void Refresh() {
			// Without a TextMesh there is nothing to update, so the font step is skipped.
			if(!display) return;
			
			RefreshFont();
		}
		#endregion

		void RefreshFont() {
			if(LocalizationManager.CurrentFont != display.font) {
				if(LocalizationManager.CurrentFont) {
					display.font = LocalizationManager.CurrentFont;
				} else {
					display.font = Resources.GetBuiltinResource<Font>("Arial.ttf");
				}
			}
		}
		public Transform GetTransform() {
			return transform;
		}
		#region Editor
		/// <summary>
		/// Editor-only Reset picks up the TextMesh on this GameObject, so display is set without
		/// manual wiring.
		/// </summary>
		private void Reset() {
			display = GetComponent<TextMesh>();
		}
		#endregion
	}
}
