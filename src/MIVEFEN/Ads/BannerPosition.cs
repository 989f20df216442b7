/*
 * Lists the screen anchors a banner ad can be placed at, including the four corners and the
 * center.
 */
using UnityEngine;

namespace MIVEFEN.Ads
{
    public enum BannerPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center,
    }
}
