// Stand-in for the Facebook SDK: one stand-in user (stubs/Facebook/user.json) who can sign in,
// answer "/me" with a first and last name, refresh the token and sign out. Callbacks run at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public enum HttpMethod
    {
        GET
    }

    public interface IResult
    {
        string Error { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface IAccessTokenRefreshResult : IResult
    {
    }

    public class AccessToken
    {
        /// <summary>
        /// Null while logged out.
        /// </summary>
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }

        internal AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        /// <summary>
        /// Test reset: not initialised and logged out, as at a fresh start.
        /// </summary>
        public static void Reset()
        {
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
        }

        public static void Init(Action onInitComplete)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// Here the permissions are ignored and no dialog is shown; the real SDK asks the user to
        /// grant them, and the user may refuse or cancel.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Result result = new Result();
            if (!IsInitialized)
            {
                result.Error = "FB.Init has not been called";
            }
            else
            {
                StandInUser user = StandInUser.Load();
                AccessToken.CurrentAccessToken = new AccessToken(user.Token, user.Id);
            }
            callback?.Invoke(result);
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            Result result = new Result();
            if (!IsLoggedIn)
            {
                result.Error = "Not logged in";
            }
            else if (query == "/me" || query.StartsWith("/me?", StringComparison.Ordinal))
            {
                // Any fields named after "/me?" and the HTTP method are ignored, and the same
                // three fields always come back; the real Graph API returns the fields asked for
                // and serves other paths too.
                StandInUser user = StandInUser.Load();
                result.ResultDictionary = new Dictionary<string, object>()
                {
                    {"id", user.Id},
                    {"first_name", user.FirstName},
                    {"last_name", user.LastName},
                };
            }
            else
            {
                result.Error = "Unsupported query: " + query;
            }
            callback?.Invoke(result);
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback)
            {
                Result result = new Result();
                if (!IsLoggedIn)
                {
                    result.Error = "Not logged in";
                }
                // The token is left unchanged; the real SDK replaces CurrentAccessToken with the
                // refreshed one.
                callback?.Invoke(result);
            }
        }

        private class Result : ILoginResult, IGraphResult, IAccessTokenRefreshResult
        {
            public string Error { get; set; }
            public IDictionary<string, object> ResultDictionary { get; set; }
        }

        private class StandInUser
        {
            public string Id;
            public string Token;
            public string FirstName;
            public string LastName;

            public static StandInUser Load()
            {
                string path = Path.Combine(AppContext.BaseDirectory, "stubs", "Facebook", "user.json");
                using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    JsonElement root = document.RootElement;
                    return new StandInUser
                    {
                        Id = root.GetProperty("id").GetString(),
                        Token = root.GetProperty("token").GetString(),
                        FirstName = root.GetProperty("first_name").GetString(),
                        LastName = root.GetProperty("last_name").GetString(),
                    };
                }
            }
        }
    }
}
