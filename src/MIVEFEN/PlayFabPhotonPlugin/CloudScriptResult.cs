/*
 * Internal callback that carries an untyped result value and untyped custom data.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    internal delegate void CloudScriptResult(object value, object customData);
}
