/*
 * Carries one read-only flag that tells event subscribers whether a connection now exists.
 */
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Model;

namespace Melnotro.Comments.Contracts.Events
{
    public class ConnectionChangedArgs
    {
        public ConnectionChangedArgs(bool isConnected)
        {
            IsConnected = isConnected;
        }

        public bool IsConnected { get;}
    }
}
