/*
 * Error kinds reported through the plugin's error callbacks. They cover connectivity, login state,
 * leaderboards, tournaments, guilds, purchases, multiplayer and server scripts.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public enum ErrorType
    {
        /// <summary>
        /// PlayFab is the first member, so an unset or default ErrorType value reads as PlayFab,
        /// not None.
        /// </summary>
        PlayFab,
        InternetNotReachable,
        PluginNotInitialized,
        UserNotLoggedIn,
        WrongLeaderboardID,
        ValueNotHigher,
        AmountExceededMaximum,
        InvalidParams,
        NameNotAvailable,
        PreviousIterationDoesntExist,
        ServerScript,
        CantBeDefined,
        IterationNotFound,
        PhpScript,
        LeaderboardNotResettable,
        TimeDifferenceNotSet,
        UserNotInLeaderboard,
        InvalidSharedGroupId,
        AccountAlreadyLinked,
        NoAccountSaved,
        WrongSessionTicket,
        RequestRateLimitExceeded,
        LogOut,
        TournamentConfiguration,
        PlayerAlreadyInTournament,
        TournamentNotOpened,
        PlayerFinishTournament,
        PlayerNotInTournament,
        TournamentNotExist,
        TournamentJoinClosed,
        GuildNameOwned,
        PlayerAlreadyInGuild,
        InvalidGuildConfiguration,
        GuildNotExist,
        GuildMaxMemberCount,
        PlayerNotInGuild,
        PlayerNotLeader,
        PlayerNotRequested,
        LeaderCantLeave,
        InvalidMultiplayerConfiguration,
        WrongUserId,
        UserDoesntFinishTournament,
        PlayersAlreadySaved,
        PlayerBanned,
        ReceiptAlreadyUsed,
        InvalidToken,
        Other,
        /// <summary>
        /// None is the last member, with value 47, so it is not the default; it must be assigned
        /// explicitly to mean no error.
        /// </summary>
        None
    }
}
