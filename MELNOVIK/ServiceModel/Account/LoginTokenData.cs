using System.Collections.Generic;

namespace MELNOVIK.ServiceModel.Account
{
    public class LoginTokenData
    {
        /// <summary>
        /// The values the sign-in issuer handed back, such as the user name and session token.
        /// </summary>
        public Dictionary<string, string> IssuerValues { get; set; }
    }
}
