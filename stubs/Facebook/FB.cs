// Stand-in for Facebook's sign-in SDK: the account is the one the settings FB_USER_ID and
// FB_USER_NAME name; no request leaves this machine.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult { }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; internal set; }

        public override string ToString()
        {
            return "AccessToken UserId=" + UserId;
        }
    }

    class Result : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public AccessToken AccessToken { get; set; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            onInitComplete();
        }

        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            string id = Environment.GetEnvironmentVariable("FB_USER_ID");
            AccessToken.CurrentAccessToken = string.IsNullOrEmpty(id) ? null : new AccessToken { UserId = id };
            callback(new Result { AccessToken = AccessToken.CurrentAccessToken, Error = IsLoggedIn ? null : "no account" });
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            if (!IsLoggedIn || query != "me")
            {
                callback(new Result { Error = "not signed in" });
                return;
            }
            Dictionary<string, object> me = new Dictionary<string, object>
            {
                { "id", AccessToken.CurrentAccessToken.UserId },
                { "name", Environment.GetEnvironmentVariable("FB_USER_NAME") ?? "" }
            };
            callback(new Result { ResultDictionary = me });
        }
    }
}
