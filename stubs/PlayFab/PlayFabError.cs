// Stand-in for the PlayFab SDK's PlayFab.PlayFabError and PlayFab.PlayFabErrorCode: the error a call
// answers with; the codes are the ones the game checks plus the ones the stand-in server gives.
namespace PlayFab
{
    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        public object CustomData;
    }

    public enum PlayFabErrorCode
    {
        InvalidParams,
        NotAuthenticated,
        AccountNotFound,
        InvalidUsernameOrPassword,
        UsernameNotAvailable,
        EmailAddressNotAvailable,
        NameNotAvailable,
        AccountAlreadyLinked,
        LinkedAccountAlreadyClaimed,
        AccountNotLinked,
        CloudScriptNotFound,
        InvalidReceipt
    }
}
