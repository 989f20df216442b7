/*
 * Popup placement values; the numbers equal Android's Gravity constants.
 */
#pragma warning disable 1591

namespace GooglePlayGames.BasicApi
{
    public enum Gravity
    {
        TOP = 48,
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1,
    }
}
