// Stand-in for the PlayFab SDK's PlayFab.PlayFabClientAPI: each call the game makes goes to the
// in-memory PlayFabServerStandIn; the request is handled and answered on a later frame (through
// UnityEngine.EngineHost.Post), as over a network, with the caller's customData on the result/error.
using System;
using PlayFab.ClientModels;
using UnityEngine;
using Server = PlayFab.PlayFabServerStandIn;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        /// <summary>
        /// Unlike the SDK, which throws a PlayFabException at once when a call that needs a login
        /// is made without one, every server check here runs on the later frame, the login check
        /// included. A missing login therefore reaches the caller only through onError, as
        /// NotAuthenticated.
        /// </summary>
        private static void Call<TResult>(Func<TResult> handle, Action<TResult> onSuccess, Action<PlayFabError> onError, object customData) where TResult : PlayFabResultCommon
        {
            EngineHost.Post(() =>
            {
                TResult result;
                try
                {
                    result = handle();
                }
                catch (Server.ServerError e)
                {
                    onError?.Invoke(new PlayFabError { Error = e.Code, ErrorMessage = e.Message, CustomData = customData });
                    return;
                }
                result.CustomData = customData;
                onSuccess?.Invoke(result);
            });
        }

        private static void Call<TResult>(Action handle, Action<TResult> onSuccess, Action<PlayFabError> onError, object customData) where TResult : PlayFabResultCommon, new()
        {
            Call(() => { handle(); return new TResult(); }, onSuccess, onError, customData);
        }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            // The request's TitleId is never read here, so a login without one does not fail as it
            // does in the SDK.
            Call(() => Server.Login("CustomId", request.CustomId, request.CreateAccount, request.InfoRequestParameters), onSuccess, onError, customData);
        }

        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Login("AndroidDevice", request.AndroidDeviceId, request.CreateAccount, request.InfoRequestParameters), onSuccess, onError, customData);
        }

        public static void LoginWithIOSDeviceID(LoginWithIOSDeviceIDRequest request, Action<LoginResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Login("IosDevice", request.DeviceId, request.CreateAccount, request.InfoRequestParameters), onSuccess, onError, customData);
        }

        /// <summary>The stand-in server knows no Facebook: the access token itself is the Facebook identity.</summary>
        public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Login("Facebook", request.AccessToken, request.CreateAccount, request.InfoRequestParameters), onSuccess, onError, customData);
        }

        public static void LoginWithGameCenter(LoginWithGameCenterRequest request, Action<LoginResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Login("GameCenter", request.PlayerId, request.CreateAccount, request.InfoRequestParameters), onSuccess, onError, customData);
        }

        /// <summary>The server auth code itself is the Google identity here.</summary>
        public static void LoginWithGoogleAccount(LoginWithGoogleAccountRequest request, Action<LoginResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Login("Google", request.ServerAuthCode, request.CreateAccount, request.InfoRequestParameters), onSuccess, onError, customData);
        }

        public static void LoginWithKongregate(LoginWithKongregateRequest request, Action<LoginResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Login("Kongregate", request.KongregateId, request.CreateAccount, request.InfoRequestParameters), onSuccess, onError, customData);
        }

        public static void LoginWithSteam(LoginWithSteamRequest request, Action<LoginResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Login("Steam", request.SteamTicket, request.CreateAccount, request.InfoRequestParameters), onSuccess, onError, customData);
        }

        public static void LoginWithEmailAddress(LoginWithEmailAddressRequest request, Action<LoginResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Login(a => a.Email != null && a.Email == request.Email && a.Password == request.Password, request.InfoRequestParameters), onSuccess, onError, customData);
        }

        public static void LoginWithPlayFab(LoginWithPlayFabRequest request, Action<LoginResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Login(a => a.Username != null && a.Username == request.Username && a.Password == request.Password, request.InfoRequestParameters), onSuccess, onError, customData);
        }

        public static void LinkAndroidDeviceID(LinkAndroidDeviceIDRequest request, Action<LinkAndroidDeviceIDResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Link("AndroidDevice", request.AndroidDeviceId), onSuccess, onError, customData);
        }

        public static void LinkIOSDeviceID(LinkIOSDeviceIDRequest request, Action<LinkIOSDeviceIDResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Link("IosDevice", request.DeviceId), onSuccess, onError, customData);
        }

        public static void LinkFacebookAccount(LinkFacebookAccountRequest request, Action<LinkFacebookAccountResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Link("Facebook", request.AccessToken), onSuccess, onError, customData);
        }

        public static void LinkGameCenterAccount(LinkGameCenterAccountRequest request, Action<LinkGameCenterAccountResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Link("GameCenter", request.GameCenterId), onSuccess, onError, customData);
        }

        public static void LinkGoogleAccount(LinkGoogleAccountRequest request, Action<LinkGoogleAccountResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Link("Google", request.ServerAuthCode), onSuccess, onError, customData);
        }

        public static void LinkKongregate(LinkKongregateAccountRequest request, Action<LinkKongregateAccountResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Link("Kongregate", request.KongregateId), onSuccess, onError, customData);
        }

        public static void LinkSteamAccount(LinkSteamAccountRequest request, Action<LinkSteamAccountResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Link("Steam", request.SteamTicket), onSuccess, onError, customData);
        }

        public static void UnlinkAndroidDeviceID(UnlinkAndroidDeviceIDRequest request, Action<UnlinkAndroidDeviceIDResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Unlink("AndroidDevice"), onSuccess, onError, customData);
        }

        public static void UnlinkIOSDeviceID(UnlinkIOSDeviceIDRequest request, Action<UnlinkIOSDeviceIDResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Unlink("IosDevice"), onSuccess, onError, customData);
        }

        public static void UnlinkFacebookAccount(UnlinkFacebookAccountRequest request, Action<UnlinkFacebookAccountResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Unlink("Facebook"), onSuccess, onError, customData);
        }

        public static void UnlinkGameCenterAccount(UnlinkGameCenterAccountRequest request, Action<UnlinkGameCenterAccountResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Unlink("GameCenter"), onSuccess, onError, customData);
        }

        public static void UnlinkGoogleAccount(UnlinkGoogleAccountRequest request, Action<UnlinkGoogleAccountResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Unlink("Google"), onSuccess, onError, customData);
        }

        public static void UnlinkKongregate(UnlinkKongregateAccountRequest request, Action<UnlinkKongregateAccountResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Unlink("Kongregate"), onSuccess, onError, customData);
        }

        public static void UnlinkSteamAccount(UnlinkSteamAccountRequest request, Action<UnlinkSteamAccountResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Unlink("Steam"), onSuccess, onError, customData);
        }

        public static void AddUsernamePassword(AddUsernamePasswordRequest request, Action<AddUsernamePasswordResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => new AddUsernamePasswordResult { Username = Server.AddUsernamePassword(request) }, onSuccess, onError, customData);
        }

        public static void SendAccountRecoveryEmail(SendAccountRecoveryEmailRequest request, Action<SendAccountRecoveryEmailResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.SendAccountRecoveryEmail(request.Email), onSuccess, onError, customData);
        }

        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => new UpdateUserTitleDisplayNameResult { DisplayName = Server.UpdateDisplayName(request.DisplayName) }, onSuccess, onError, customData);
        }

        public static void GetAccountInfo(GetAccountInfoRequest request, Action<GetAccountInfoResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => new GetAccountInfoResult { AccountInfo = Server.AccountInfo(Server.Session()) }, onSuccess, onError, customData);
        }

        public static void GetTime(GetTimeRequest request, Action<GetTimeResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => new GetTimeResult { Time = Server.Time() }, onSuccess, onError, customData);
        }

        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => new GetTitleDataResult { Data = Server.TitleData(request.Keys) }, onSuccess, onError, customData);
        }

        /// <summary>Nothing ever puts items into an inventory here, so it answers an empty one.</summary>
        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.Session(), onSuccess, onError, customData);
        }

        public static void AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => new ModifyUserVirtualCurrencyResult { Balance = Server.AddVirtualCurrency(request.VirtualCurrency, request.Amount) }, onSuccess, onError, customData);
        }

        public static void SubtractUserVirtualCurrency(SubtractUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => new ModifyUserVirtualCurrencyResult { Balance = Server.AddVirtualCurrency(request.VirtualCurrency, -request.Amount) }, onSuccess, onError, customData);
        }

        /// <summary>Only the scripts that keep the caller's own data run; any other is an error.</summary>
        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call(() => Server.ExecuteCloudScript(request.FunctionName, request.FunctionParameter), onSuccess, onError, customData);
        }

        /// <summary>Only the real server could validate a receipt: always an error.</summary>
        public static void ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request, Action<ValidateGooglePlayPurchaseResult> onSuccess, Action<PlayFabError> onError, object customData = null)
        {
            Call<ValidateGooglePlayPurchaseResult>(() => Server.Check(false, PlayFabErrorCode.InvalidReceipt, "The stand-in server validates no receipt"), onSuccess, onError, customData);
        }
    }
}
