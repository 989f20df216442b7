/*
 * Internal platform client contract: fetches player stats through a native client pointer and a
 * callback, sets popup gravity on that client, and builds a platform configuration and a token
 * client.
 */
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames {
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

    internal interface IClientImpl {
        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);

        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);
    }
}
