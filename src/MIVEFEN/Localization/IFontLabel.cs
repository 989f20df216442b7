/*
 * Contract for a label that can redraw itself and expose its Unity Transform.
 */
using UnityEngine;

namespace MIVEFEN.Localization
{
    public interface IFontLabel
    {
        void Refresh();

        Transform GetTransform();
    }
}
