/*
 * Abstract base for font holders, identified by Name, that load a font from a path and unload
 * their fonts.
 */
namespace MIVEFEN.Localization.Support {
	public abstract class CustomFontKeeper {
		#region Abstract
		public abstract string Name { get; }
		public abstract void LoadFont(string path);
		public abstract void UnloadAllFonts();
		#endregion

		#region API
		#endregion
	}
}
