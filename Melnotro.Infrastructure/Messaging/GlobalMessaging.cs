using Melnotro.Infrastructure.Messaging.GalaSoft;

// The System Design editor (104, 016) imports its messenger from these namespaces, written without
// the Melnotro prefix; they are the same messenger and messages as Melnotro.Infrastructure.Messaging.
namespace Infrastructure.Messaging.Interfaces
{
    public interface IMessage : Melnotro.Infrastructure.Messaging.IMessage
    {
    }

    public interface IMessenger : Melnotro.Infrastructure.Messaging.IMessenger
    {
    }

    /// <summary>A message about a particular object (the Target).</summary>
    public interface ISpecifiedMessage : IMessage
    {
        object Target { get; }
    }
}

namespace Infrastructure.Messaging.Implementation
{
    /// <summary>A messenger of one document or view; <see cref="Default"/> is the shared one.</summary>
    public class Messenger : GalaSoftMessenger, Interfaces.IMessenger
    {
        public static Messenger Default { get; } = new Messenger();
    }
}
