// Stand-in for the Facebook SDK's Facebook.Unity result interfaces (IResult, ILoginResult,
// IAppRequestResult) and one class that answers them for the FB stand-in.
namespace Facebook.Unity
{
    public interface IResult
    {
        bool Cancelled { get; }

        string Error { get; }

        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IAppRequestResult : IResult
    {
    }

    internal class StandInResult : ILoginResult, IAppRequestResult
    {
        public bool Cancelled { get; set; }

        public string Error { get; set; }

        public string RawResult { get; set; }

        public AccessToken AccessToken { get; set; }
    }
}
