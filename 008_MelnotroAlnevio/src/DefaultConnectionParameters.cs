using System;

namespace Melnotro.Alnevio
{
    /// <summary>
    /// Static readonly fields are initialised once per application domain, on first use.
    /// </summary>
    internal static class DefaultConnectionParameters
    {
        public static readonly Uri Uri = new Uri( "https://api3.example/api" );
        public static readonly String UserName = "YOUR_USER_NAME";
        public static readonly String Password = "YOUR_PASSWORD";
    }
}
