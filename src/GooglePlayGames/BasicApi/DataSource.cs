#pragma warning disable 1591  // missing XML comment warning
#pragma warning disable 618   // obsolete warning

namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        /// <summary>
        /// ReadCacheOrNetwork is 0, so an unset source allows cached data.
        /// </summary>
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }
}
