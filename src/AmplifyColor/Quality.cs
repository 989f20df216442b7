/*
 * Enums choosing a quality tier and a tonemapping mode, including none.
 */
namespace AmplifyColor
{
    public enum Quality
    {
        Mobile,
        Standard
    }

    public enum Tonemapping
    {
        Disabled,
        Photographic,
        FilmicHable,
        FilmicACES
    }
}
