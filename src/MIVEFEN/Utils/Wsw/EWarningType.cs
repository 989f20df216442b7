using UnityEngine.UI;

namespace MIVEFEN.Utils.Wsw
{
    /// <summary>
    /// Defines warning type.
    /// </summary>
    public enum EWarningType
    {
        /// <summary>
        /// The names are lowercase as written, so ToString returns normal, warning and error.
        /// </summary>
        normal,
        warning,
        error
    }
}
