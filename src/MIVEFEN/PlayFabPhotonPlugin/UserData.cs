using System.Collections.Generic;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    /// <summary>
    /// A display name plus the list of account entries linked to the user.
    /// </summary>
    public struct UserData
    {
        public string displayName;
        public List<AccountInfo> accountInfoList;
    }
}
