using System;
using UnityEngine;

/// <summary>
/// Hands a message to the device's mail app through a mailto: address, which the engine opens.
/// </summary>
public static class SharePlugin
{
    /// <summary>
    /// With toEmail false no recipient is filled in. A mailto: address cannot carry a file, so
    /// attachmentPath is not sent.
    /// </summary>
    public static void Share(string email, string subject, string body, string attachmentPath, bool toEmail)
    {
        string url = "mailto:" + (toEmail ? email : string.Empty)
            + "?subject=" + Uri.EscapeDataString(subject)
            + "&body=" + Uri.EscapeDataString(body);
        Application.OpenURL(url);
    }
}
