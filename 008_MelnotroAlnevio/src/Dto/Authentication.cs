/*
 * Request and response shapes for the two authentication routes. /auth takes a username, password
 * and provider, while /auth/apikey takes only a username and password. Both routes list GET and
 * POST as verbs in their Route attributes. AuthenticationResponse returns a session id together
 * with the username.
 */
using Melnotro.Alnevio.Attributes;
using System.ComponentModel;

namespace Melnotro.Alnevio.Dto
{
    #region Authentication

    /// <summary>
    /// Authentication for normal user.
    /// </summary>
    [Route("/auth", Verbs = "GET, POST", Summary = "Authentication", Notes = "")]
    public class GlobalAuthenticationRequest
    {
        [Description("Use API Key to authenticate.")]
        public string Username { get; set; }

        [Description("Password to authenticate.")]
        public string Password { get; set; }

        [Description("Provider to authenticate.")]
        public string Provider { get; set; }
    }

    /// <summary>
    /// Authentication for anonymous user.
    /// </summary>
    [Route("/auth/apikey", Verbs = "GET, POST", Summary = "Authentication", Notes = "")]
    public class AuthenticationRequest
    {
        [Description("Use API Key to authenticate.")]
        public string Username { get; set; }

        [Description("Password to authenticate.")]
        public string Password { get; set; }
    }

    /// <summary>
    /// Response of authentication.
    /// </summary>
    public class AuthenticationResponse
    {
        public string SessionId { get; set; }
        public string Username { get; set; }
    }
    #endregion
}
