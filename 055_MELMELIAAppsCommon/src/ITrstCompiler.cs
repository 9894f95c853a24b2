/*
 * Holds the current XJEase runtime and user interaction, raising RuntimeCreated; assigning a
 * sequence runner and beginning an operation each return an IDisposable.
 */
using System;

using MELMELIA.Hwif;
using MELMELIA.XJEase;
using MELMELIA.XJEase.Runtime;

namespace MELMELIA.AppsCommon
{
    public interface ITrstCompiler
    {
        event EventHandler<RuntimeCreatedEventArgs> RuntimeCreated;

        XJERuntime CurrentRuntime { get; }

        XJEaseUserInteraction CurrentUserInteraction { get; }

        IDisposable AssignSequenceRunner(HardwareHandle hwif, PersistedGlobalVariables globals = null);

        IDisposable BeginOperation();

        PersistedGlobalVariables GetGlobalVariables();
    }
}
