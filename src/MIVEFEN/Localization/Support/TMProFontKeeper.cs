/*
 * Holds one TextMesh Pro font asset loaded through Resources, under the key "tmpro" that
 * TMProFontLabel uses to find it. LoadFont replaces the held asset, which becomes null when
 * nothing exists at the path. UnloadAllFonts unloads that asset but leaves the reference in the
 * field.
 */
using UnityEngine;

using TMPro;

namespace MIVEFEN.Localization.Support {
	public class TMProFontKeeper : CustomFontKeeper {
		#region Static
		public const string NameKey = "tmpro";
		#endregion
		#region Fields
		private TMP_FontAsset font;
		#endregion

		#region Properties
		public TMP_FontAsset Font {
			get { return font; }
			set { font = value; }
		}
		#endregion
		#region CustomFontKeeper

		public override string Name {
			get { return NameKey; }
		}

		public override void LoadFont(string path) {
			font = Resources.Load<TMP_FontAsset>(path);
		}

		public override void UnloadAllFonts() {
			if(font) {
				Resources.UnloadAsset(font);
			}
		}
		#endregion

		#region API
		#endregion
	}
}
