/*
 * Extends a font label with refresh by string id, with optional format parameters or with explicit
 * text, plus checks against a reference size.
 */
namespace MIVEFEN.Localization
{
    public interface ILocalizedLabel : IFontLabel
    {
        void Refresh(string id);
        void Refresh(string id, params string[] locParams);
        void RefreshExplicit(string text);
        bool IsReferenceSizeMatched();
        void MatchReferenceSizeToCurrent();
    }
}
