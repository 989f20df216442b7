// Stand-in for the Facebook SDK's Facebook.Unity result interfaces (IResult, ILoginResult,
// IAppRequestResult, IGraphResult) and one class that answers them for the FB stand-in.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IResult
    {
        bool Cancelled { get; }

        string Error { get; }

        string RawResult { get; }

        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IAppRequestResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    internal class StandInResult : ILoginResult, IAppRequestResult, IGraphResult
    {
        public bool Cancelled { get; set; }

        public string Error { get; set; }

        public string RawResult { get; set; }

        public IDictionary<string, object> ResultDictionary { get; set; }

        public AccessToken AccessToken { get; set; }
    }
}
