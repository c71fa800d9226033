// Stand-in for the sign-in service of the cloud account. There is no sign-in server here: an API
// key (from the settings or typed on the account page) counts as signed in; interactive sign-in
// answers "not signed in"; no token is ever issued, so there is nothing to refresh.
using System;
using System.Drawing;
using FastReport.Cloud.FastReport;
using FastReport.Utils;

namespace FastReport.Auth
{
    public class AuthService
    {
        public static AuthService Instance { get; } = new AuthService();

        public AppUser User { get; } = new AppUser();

        public AuthSettings Settings { get; } = new AuthSettings();

        /// <summary>The account functions are offered.</summary>
        public bool IsEnable => true;

        /// <summary>A token can be renewed: never, as the stand-in issues none.</summary>
        public bool CanRefresh => !string.IsNullOrEmpty(User.Token);

        /// <summary>Renews the session's token; without a token there is nothing to renew.</summary>
        public void Refresh()
        {
        }

        /// <summary>Interactive sign-in: there is no sign-in server, so the user stays not signed in.</summary>
        public void SignIn()
        {
            User.Token = null;
        }

        /// <summary>Ends the session: forgets the token and the API key.</summary>
        public void SignOut()
        {
            User.Token = null;
            User.ApiKey = string.Empty;
        }

        /// <summary>Decodes a value kept encoded in the settings (the API key).</summary>
        public string GetDecodedString(string str)
        {
            return FRCloudOptions.Instance.GetDecodedString(str);
        }

        public class AppUser
        {
            public string ApiKey { get; set; } = string.Empty;

            public string Token { get; set; }

            public DateTime ExpiresIn { get; set; }

            public bool IsAuthenticated => !string.IsNullOrEmpty(ApiKey) || !string.IsNullOrEmpty(Token);

            public bool IsAuthentificatedAndActive => IsAuthenticated;

            /// <summary>A user known by an API key only has no name, e-mail or picture.</summary>
            public string DisplayName => string.Empty;

            public string DisplayEmail => string.Empty;

            public Image DisplayAvatar => Res.GetImage(0);
        }

        public class AuthSettings
        {
            /// <summary>The sign-in server.</summary>
            public string Host { get; set; }

            /// <summary>The cloud server the client talks to.</summary>
            public string BackendHost
            {
                get => FRCloudOptions.Instance.BackendHost;
                set => FRCloudOptions.Instance.BackendHost = value;
            }
        }
    }
}
