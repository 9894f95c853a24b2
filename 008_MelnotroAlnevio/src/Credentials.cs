using System;

namespace Melnotro.Alnevio
{
    /// <summary>
    /// User name, password and, for live sessions, the sign-in provider. Equal when all three match.
    /// </summary>
    public class Credentials : IEquatable<Credentials>
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public string Provider { get; set; }

        public bool Equals(Credentials other)
        {
            return other != null && UserName == other.UserName && Password == other.Password && Provider == other.Provider;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Credentials);
        }

        public override int GetHashCode()
        {
            return (UserName?.GetHashCode() ?? 0) ^ (Provider?.GetHashCode() ?? 0);
        }
    }

    /// <summary>
    /// Supplies the service address and credentials, and tells when they change.
    /// </summary>
    public interface IConnectionParametersProvider
    {
        bool IsAvailable { get; }

        Uri Address { get; }

        Credentials Credentials { get; }

        event EventHandler Updated;
    }

    public interface IRequestLog
    {
        void LogRequest(RequestInfo requestInfo);
    }
}
