/*
 * Fills a TextMesh with localized text from LocalizationManager by ID, optionally formatted with
 * parameters, and scales its font size by the entry's sizeMod. Refresh applies the font first,
 * then the text. Text set through RefreshExplicit stays until an ID overload or Refresh(true)
 * clears the explicit flag. referenceSize is the font size at a sizeMod of 1, and the last two API
 * methods check it or recompute it from the current size.
 */
using UnityEngine;

namespace MIVEFEN.Localization {
	public class TMLocalizedLabel : TMFontLabel, ILocalizedLabel {
		#region Fields
		public string localizationId;
		public string[] localizationParams;
		/// <summary>
		/// When true, RefreshText leaves the display text as it is.
		/// </summary>
		private bool isExplicitlySet;
		public float currentSizeMod = 1f;
		[HideInInspector] public float referenceSize = 1f;
		#endregion


		#region Properties

		public string text {
			get { return display.text; }
		}
		#endregion


		#region API
		public override void Refresh() {
			base.Refresh();
			
			RefreshText();
		}
		public void Refresh(bool clearExplicit) {
			if(clearExplicit) {
				isExplicitlySet = false;
			}
			Refresh();
		}
		public void Refresh(string id) {
			isExplicitlySet = false;
			localizationId = id;
			Refresh();
		}
		public void Refresh(string id, params string[] locParams) {
			isExplicitlySet = false;
			localizationId = id;
			localizationParams = locParams;
			Refresh();
		}
		public void RefreshExplicit(string text) {
			isExplicitlySet = true;
			display.text = text;
		}
		void RefreshText() {
			if(isExplicitlySet) return;
			if(string.IsNullOrEmpty(localizationId)) return;
			
			var locData = LocalizationManager.Get(localizationId);
			if (locData != null) {
				currentSizeMod = locData.sizeMod;
				// Font size is floor(sizeMod × referenceSize): sizeMod 1.2 with referenceSize 30
				// gives 36, and sizeMod 0.9 with 25 gives 22.
				display.fontSize = Mathf.FloorToInt(currentSizeMod * referenceSize);
				// localizationParams must be non-null here, since its Length is read without a
				// check. An empty array uses the text as is, braces included.
				if(localizationParams.Length == 0) {
					display.text = locData.text;
				} else {
					// A format string that does not fit the parameters makes string.Format throw,
					// and the label then shows #FOARGH. An unknown ID shows #ARGH.
					try {
						display.text = string.Format(locData.text, localizationParams);
					}
					catch( System.Exception ) {
						display.text = "#FOARGH";
					}
				}
			} else {
				display.text = "#ARGH";
			}
			
			EditorRefresh();
		}
		/// <summary>
		/// Returns true is display.fontSize is equal to current sizeMod times referenceSize.
		/// </summary>
		public bool IsReferenceSizeMatched() {
			// Both sizes are whole numbers, so the Approximately check amounts to exact equality.
			// Example: referenceSize 30 and sizeMod 1.2 expect a fontSize of 36.
			int expectedSize = Mathf.FloorToInt(referenceSize * currentSizeMod);
			return Mathf.Approximately( Mathf.Abs(display.fontSize - expectedSize), 0);
		}
		
		/// <summary>
		/// Sets the referenceSize to the display.fontSize divided by the currentSizeMod.
		/// </summary>
		public void MatchReferenceSizeToCurrent() {
			// Integer size over float sizeMod: 36 / 1.2 gives about 30. A sizeMod of 0 gives
			// infinity, or NaN when the size is also 0.
			referenceSize = display.fontSize/currentSizeMod;
		}
		#endregion
		
		void EditorRefresh() {
		}
		#region Internal
		string GetTag() {
  			return "[LocalizedLabel] ";
  		}
		#endregion
	}
}
