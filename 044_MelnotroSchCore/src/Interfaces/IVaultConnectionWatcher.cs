/*
 * Reports vault connection state on demand and through a change event.
 */
using System;

namespace Melnotro.Sch.Core.Interfaces
{
    public interface IVaultConnectionWatcher
    {
        event Action<bool> VaultConnectionStateChanged;
        bool IsConnected();
    }
}
