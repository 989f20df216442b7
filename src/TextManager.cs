/*
 * Wraps a TextMeshPro label and writes text through its localized label component, optionally
 * inserting an icon sprite tag and setting a colour. Every SetText overload does nothing when no
 * localized label is found.
 */
using MIVEFEN.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TextManager : MonoBehaviour {
	public TMProLocalizedLabel localize;
	public TMP_Text text;

	void Awake () {
		// When it is not assigned in the inspector, the localized label is looked up in both Awake
		// and Start.
		if (localize == null) {
			localize = text.GetComponent<TMProLocalizedLabel> ();
		}
	}

	void Start () {
		if (localize == null) {
			localize = text.GetComponent<TMProLocalizedLabel> ();
		}
	}
	
	void Reset() {
	    // Reset runs in the editor when the component is added or reset, and fills in the text
	    // reference.
	    text = GetComponent<TMP_Text>();
	}

	public void SetText (string text) {
		if (localize != null) {
			localize.RefreshExplicit (text);
		}
	}

	public void SetText (string text, IconIndex index) {
		// The text must contain a {0} placeholder for the icon; for example, index 3 puts
		// <sprite=3> in its place.
		string str = string.Format("<sprite={0}>", (int) index);
		if (localize != null) {
			localize.RefreshExplicit (string.Format(text, str));
		}
	}

	public void SetText (string text, IconIndex index, int sizeChange) {
		// The sprite tag is wrapped in a size tag, so a size change of -5 gives
		// <size=-5><sprite=N></size>.
		string str = string.Format("<size={1}><sprite={0}></size>", (int) index, sizeChange);
		if (localize != null) {
			localize.RefreshExplicit (string.Format(text, str));
		}
	}

	public void SetText(string text, Color color) {
		if (localize != null) {
			localize.Display.color = color;
			localize.RefreshExplicit (text);
		}
	}

	public void SetText (string text, Color color, IconIndex index) {
		string str = string.Format("<sprite={0}>", (int) index);
		if (localize != null) {
			localize.Display.color = color;
			localize.RefreshExplicit (string.Format(text, str));
		}
	}


	public void SetText (string text, Color color, IconIndex index, int sizeChange) {
		string str = string.Format("<size={1}><sprite={0}></size>", (int) index, sizeChange);
		if (localize != null) {
			localize.Display.color = color;
			localize.RefreshExplicit (string.Format (text, str));
		}
	}
}
