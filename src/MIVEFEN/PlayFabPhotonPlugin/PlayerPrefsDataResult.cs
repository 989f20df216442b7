/*
 * Callback that receives one PlayerPrefsData value.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void PlayerPrefsDataResult(PlayerPrefsData playerPrefsData);
}
