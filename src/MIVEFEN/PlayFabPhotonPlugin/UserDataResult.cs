/*
 * Callback that receives one UserData value.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void UserDataResult(UserData userData);
}
