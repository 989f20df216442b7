using MIVEFEN.PlayFabPhotonPlugin;
using UnityEngine;

/// <summary>
/// Source of the tab-separated content tables. The copy the server sent in the title data comes
/// first; callers fall back to the one shipped in Resources/Content when it is empty.
/// </summary>
public static class ContentManager
{
    /// <summary>
    /// The table shipped with the game, Resources/Content/name; null when there is none.
    /// </summary>
    public static string LoadContent(string name)
    {
        TextAsset content = Resources.Load<TextAsset>("Content/" + name);
        return content != null ? content.text : null;
    }

    /// <summary>
    /// The table under the title data key name, as cached at the last login; empty when the server
    /// sent none.
    /// </summary>
    public static string LoadContentRemote(string name)
    {
        return PlayFabAuthentication.GetTitleDataValue(name);
    }
}
