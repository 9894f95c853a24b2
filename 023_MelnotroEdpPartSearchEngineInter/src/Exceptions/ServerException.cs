using System;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces.Exceptions
{
    /// <summary>
    /// A failure reported by the server behind a part search service.
    /// </summary>
    public class ServerException : Exception
    {
        public ServerException(string message) : base(message)
        {
        }

        public ServerException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
