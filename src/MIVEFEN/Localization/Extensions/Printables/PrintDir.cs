/*
 * Two layout directions, horizontal or vertical, for printable localization output.
 */
namespace MIVEFEN.Localization.Extensions.Printables
{
    public enum PrintDir
    {
        Horizontal,
        Vertical
    }
}
