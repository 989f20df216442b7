/*
 * Name fields that a list of players can be sorted by.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public enum NameSortType
    {
        Username, DisplayName, FacebookFullName
    }
}
