using System.Threading.Tasks;

namespace Melnotro.Sch.Interfaces.Core
{
    /// <summary>
    /// The schematic engine's main (UI) thread context.
    /// </summary>
    public interface ISynchronizationContext
    {
        TaskScheduler SyncContext { get; }

        bool Init();

        bool IsMainThread();
    }
}

namespace Melnotro.Sch.Interfaces.Core
{
    /// <summary>Takes exceptions that escaped background work.</summary>
    public interface IUnhandledExceptionConsumer
    {
        void Process(System.Exception exception);
    }
}
