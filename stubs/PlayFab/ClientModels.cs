// Stand-in for the PlayFab SDK's PlayFab.ClientModels: the request and result models of the client
// calls the game makes (fields the game sets or reads); every result carries the caller's CustomData.
using System;
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class PlayFabResultCommon
    {
        /// <summary>
        /// Only CustomData is held here; the SDK's result base also carries the Request the call
        /// was made with.
        /// </summary>
        public object CustomData;
    }

    public class GetPlayerCombinedInfoRequestParams
    {
        public bool GetUserAccountInfo;
        public bool GetTitleData;
    }

    public class GetPlayerCombinedInfoResultPayload
    {
        public UserAccountInfo AccountInfo;
        public Dictionary<string, string> TitleData;
    }

    public class LoginWithCustomIDRequest { public string TitleId; public bool? CreateAccount; public string CustomId; public GetPlayerCombinedInfoRequestParams InfoRequestParameters; }
    public class LoginWithAndroidDeviceIDRequest { public string TitleId; public bool? CreateAccount; public string AndroidDeviceId; public GetPlayerCombinedInfoRequestParams InfoRequestParameters; }
    public class LoginWithIOSDeviceIDRequest { public string TitleId; public bool? CreateAccount; public string DeviceId; public GetPlayerCombinedInfoRequestParams InfoRequestParameters; }
    public class LoginWithEmailAddressRequest { public string TitleId; public string Email; public string Password; public GetPlayerCombinedInfoRequestParams InfoRequestParameters; }
    public class LoginWithPlayFabRequest { public string TitleId; public string Username; public string Password; public GetPlayerCombinedInfoRequestParams InfoRequestParameters; }
    public class LoginWithFacebookRequest { public string TitleId; public bool? CreateAccount; public string AccessToken; public GetPlayerCombinedInfoRequestParams InfoRequestParameters; }
    public class LoginWithGameCenterRequest { public string TitleId; public bool? CreateAccount; public string PlayerId; public GetPlayerCombinedInfoRequestParams InfoRequestParameters; }
    public class LoginWithGoogleAccountRequest { public string TitleId; public bool? CreateAccount; public string ServerAuthCode; public GetPlayerCombinedInfoRequestParams InfoRequestParameters; }
    public class LoginWithKongregateRequest { public string TitleId; public bool? CreateAccount; public string KongregateId; public string AuthTicket; public GetPlayerCombinedInfoRequestParams InfoRequestParameters; }
    public class LoginWithSteamRequest { public string TitleId; public bool? CreateAccount; public string SteamTicket; public GetPlayerCombinedInfoRequestParams InfoRequestParameters; }

    public class LoginResult : PlayFabResultCommon
    {
        public string PlayFabId;
        public string SessionTicket;
        public bool NewlyCreated;
        public GetPlayerCombinedInfoResultPayload InfoResultPayload;
    }

    public class LinkAndroidDeviceIDRequest { public string AndroidDeviceId; }
    public class LinkIOSDeviceIDRequest { public string DeviceId; }
    public class LinkFacebookAccountRequest { public string AccessToken; }
    public class LinkGameCenterAccountRequest { public string GameCenterId; }
    public class LinkGoogleAccountRequest { public string ServerAuthCode; }
    public class LinkKongregateAccountRequest { public string KongregateId; public string AuthTicket; }
    public class LinkSteamAccountRequest { public string SteamTicket; }

    public class LinkAndroidDeviceIDResult : PlayFabResultCommon { }
    public class LinkCustomIDResult : PlayFabResultCommon { }
    public class LinkIOSDeviceIDResult : PlayFabResultCommon { }
    public class LinkFacebookAccountResult : PlayFabResultCommon { }
    public class LinkGameCenterAccountResult : PlayFabResultCommon { }
    public class LinkGoogleAccountResult : PlayFabResultCommon { }
    public class LinkKongregateAccountResult : PlayFabResultCommon { }
    public class LinkSteamAccountResult : PlayFabResultCommon { }

    public class UnlinkAndroidDeviceIDRequest { }
    public class UnlinkIOSDeviceIDRequest { }
    public class UnlinkFacebookAccountRequest { }
    public class UnlinkGameCenterAccountRequest { }
    public class UnlinkGoogleAccountRequest { }
    public class UnlinkKongregateAccountRequest { }
    public class UnlinkSteamAccountRequest { }

    public class UnlinkAndroidDeviceIDResult : PlayFabResultCommon { }
    public class UnlinkIOSDeviceIDResult : PlayFabResultCommon { }
    public class UnlinkFacebookAccountResult : PlayFabResultCommon { }
    public class UnlinkGameCenterAccountResult : PlayFabResultCommon { }
    public class UnlinkGoogleAccountResult : PlayFabResultCommon { }
    public class UnlinkKongregateAccountResult : PlayFabResultCommon { }
    public class UnlinkSteamAccountResult : PlayFabResultCommon { }

    public class AddUsernamePasswordRequest { public string Username; public string Email; public string Password; }
    public class AddUsernamePasswordResult : PlayFabResultCommon { public string Username; }

    public class SendAccountRecoveryEmailRequest { public string Email; public string TitleId; }
    public class SendAccountRecoveryEmailResult : PlayFabResultCommon { }

    public class UpdateUserTitleDisplayNameRequest { public string DisplayName; }
    public class UpdateUserTitleDisplayNameResult : PlayFabResultCommon { public string DisplayName; }

    /// <summary>
    /// Empty here, unlike the SDK's request, which can name the account to look up by PlayFabId,
    /// Username, Email or TitleDisplayName.
    /// </summary>
    public class GetAccountInfoRequest { }
    public class GetAccountInfoResult : PlayFabResultCommon { public UserAccountInfo AccountInfo; }

    public class UserAccountInfo
    {
        public string PlayFabId;
        public string Username;
        public UserPrivateAccountInfo PrivateInfo;
        public UserTitleInfo TitleInfo;
        public UserCustomIdInfo CustomIdInfo;
        public UserAndroidDeviceInfo AndroidDeviceInfo;
        public UserIosDeviceInfo IosDeviceInfo;
        public UserFacebookInfo FacebookInfo;
        public UserGameCenterInfo GameCenterInfo;
        public UserGoogleInfo GoogleInfo;
        public UserKongregateInfo KongregateInfo;
        public UserSteamInfo SteamInfo;
    }

    public class UserPrivateAccountInfo { public string Email; }
    public class UserTitleInfo { public string DisplayName; }
    public class UserCustomIdInfo { public string CustomId; }
    public class UserAndroidDeviceInfo { public string AndroidDeviceId; }
    public class UserIosDeviceInfo { public string IosDeviceId; }
    public class UserFacebookInfo { public string FacebookId; public string FullName; }
    public class UserGameCenterInfo { public string GameCenterId; }
    public class UserGoogleInfo { public string GoogleId; public string GoogleEmail; }
    public class UserKongregateInfo { public string KongregateId; public string KongregateName; }
    public class UserSteamInfo { public string SteamId; }

    public class GetTimeRequest { }
    public class GetTimeResult : PlayFabResultCommon { public DateTime Time; }

    public class GetTitleDataRequest { public List<string> Keys; }
    public class GetTitleDataResult : PlayFabResultCommon { public Dictionary<string, string> Data; }

    public class GetUserInventoryRequest { }
    /// <summary>
    /// Empty here, unlike the SDK's result, which lists the player's Inventory items and
    /// VirtualCurrency balances.
    /// </summary>
    public class GetUserInventoryResult : PlayFabResultCommon { }

    public class AddUserVirtualCurrencyRequest { public string VirtualCurrency; public int Amount; }
    public class SubtractUserVirtualCurrencyRequest { public string VirtualCurrency; public int Amount; }
    public class ModifyUserVirtualCurrencyResult : PlayFabResultCommon { public int Balance; }

    public class ExecuteCloudScriptRequest { public string FunctionName; public object FunctionParameter; public CloudScriptRevisionOption? RevisionSelection; public int? SpecificRevision; }
    /// <summary>
    /// Only Specific is defined here; the SDK's enum also has Live and Latest.
    /// </summary>
    public enum CloudScriptRevisionOption { Specific }
    public class ExecuteCloudScriptResult : PlayFabResultCommon { public object FunctionResult; public ScriptExecutionError Error; }
    /// <summary>
    /// Only Message is kept here; the SDK's error also has Error and StackTrace.
    /// </summary>
    public class ScriptExecutionError { public string Message; }

    public class ValidateGooglePlayPurchaseRequest { public string ReceiptJson; public string Signature; }
    public class ValidateGooglePlayPurchaseResult : PlayFabResultCommon { }

    /// <summary>
    /// Empty here, unlike the SDK's entry, which carries the player's PlayFabId, DisplayName,
    /// Position and StatValue.
    /// </summary>
    public class PlayerLeaderboardEntry { }
}
