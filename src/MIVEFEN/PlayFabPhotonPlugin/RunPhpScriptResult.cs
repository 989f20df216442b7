/*
 * Internal callback that carries a PHP result and optional custom data.
 */
namespace MIVEFEN.PlayFabPhotonPlugin
{
    internal delegate void RunPhpScriptResult(PhpResult phpResult, object customData = null);
}
