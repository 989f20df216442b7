namespace MIVEFEN.PlayFabPhotonPlugin
{
    /// <summary>
    /// Public error callback that carries the error kind and an optional message.
    /// </summary>
    public delegate void Error(ErrorType errorType, string msg = "");
}
