/*
 * Applies the TextMesh Pro font held by the "tmpro" font keeper to a TMP_Text component, and gives
 * subclasses SetLabelText for writing its text. Start applies the font once. If no keeper is
 * registered, or it holds no font, the label keeps the font it already has.
 */
using UnityEngine;

using TMPro;
using MIVEFEN.Localization.Support;

namespace MIVEFEN.Localization {
	public class TMProFontLabel : MonoBehaviour, IFontLabel {
		#region Serialized Fields
		[SerializeField]
		protected TMP_Text display;
		#endregion


		#region Properties
		public TMP_Text Display {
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
			RefreshFont();
		}
		#endregion

		void RefreshFont() {
			var fontKeeper = LocalizationManager.GetFontKeeper<TMProFontKeeper>(TMProFontKeeper.NameKey);
			if(fontKeeper != null) {
				var fnt = fontKeeper.Font;
				// The Unity null check skips a missing or destroyed asset, and the comparison
				// avoids reassigning the same font.
				if(fnt && display.font != fnt) {
					display.font = fnt;
				}
			}
		}
		public void SetLabelText(string text) {
			display.text = text;
		}
		public Transform GetTransform() {
			return transform;
		}
		#region Editor
		/// <summary>
		/// Editor-only Reset picks up the TMP_Text on this GameObject.
		/// </summary>
		private void Reset() {
			display = GetComponent<TMP_Text>();
		}
		#endregion
	}
}
