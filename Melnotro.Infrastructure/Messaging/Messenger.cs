using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melnotro.Infrastructure.Messaging
{
    public interface IMessage
    {
        object Sender { get; }
    }

    public abstract class MessageBase : IMessage
    {
        protected MessageBase(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; }
    }

    /// <summary>
    /// Delivers messages to the recipients registered for their type.
    /// </summary>
    public interface IMessenger
    {
        void Send<TMessage>(TMessage message);
        void Register<TMessage>(object recipient, Action<TMessage> action);
        /// <summary>Registers for messages of TMessage and, when asked, of the types derived from it.</summary>
        void Register<TMessage>(object recipient, bool receiveDerivedMessagesToo, Action<TMessage> action);
        void Unregister<TMessage>(object recipient, Action<TMessage> action);
        void Unregister<TMessage>(object recipient, bool receiveDerivedMessagesToo, Action<TMessage> action);
        void Unregister<TMessage>(object recipient);
        void Unregister(object recipient);
    }
}

namespace Melnotro.Infrastructure.Messaging.GalaSoft
{
    /// <summary>
    /// A messenger in the manner of the GalaSoft (MVVM Light) one: a message goes to the actions
    /// registered for exactly its type, in order of registration. Recipients are held weakly, so
    /// a recipient that is collected stops receiving without unregistering.
    /// </summary>
    public class GalaSoftMessenger : IMessenger
    {
        private sealed class Subscription
        {
            public Type MessageType;
            public bool Derived;
            public WeakReference Recipient;
            public Delegate Action;
            public WeakReference Target;
            public MethodInfo Method;
        }

        private readonly List<Subscription> subscriptions = new List<Subscription>();
        private readonly object sync = new object();

        public void Register<TMessage>(object recipient, Action<TMessage> action) => Register(recipient, false, action);

        public void Register<TMessage>(object recipient, bool receiveDerivedMessagesToo, Action<TMessage> action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            var subscription = new Subscription
            {
                MessageType = typeof(TMessage),
                Derived = receiveDerivedMessagesToo,
                Recipient = new WeakReference(recipient),
                Method = action.Method,
            };
            // An action on the recipient itself is held weakly (through the recipient); closures
            // over other objects are kept alive with the subscription.
            if (action.Target != null && ReferenceEquals(action.Target, recipient))
                subscription.Target = new WeakReference(action.Target);
            else
                subscription.Action = action;
            lock (sync)
                subscriptions.Add(subscription);
        }

        public void Unregister<TMessage>(object recipient, Action<TMessage> action) =>
            Remove(s => s.MessageType == typeof(TMessage) && IsRecipient(s, recipient) && s.Method == action.Method);

        public void Unregister<TMessage>(object recipient, bool receiveDerivedMessagesToo, Action<TMessage> action) =>
            Unregister(recipient, action);

        public void Unregister<TMessage>(object recipient) =>
            Remove(s => s.MessageType == typeof(TMessage) && IsRecipient(s, recipient));

        public void Unregister(object recipient) => Remove(s => IsRecipient(s, recipient));

        private static bool IsRecipient(Subscription s, object recipient) => ReferenceEquals(s.Recipient.Target, recipient);

        private void Remove(Func<Subscription, bool> predicate)
        {
            lock (sync)
                subscriptions.RemoveAll(s => predicate(s) || !s.Recipient.IsAlive && s.Recipient.Target == null && s.Action == null);
        }

        public void Send<TMessage>(TMessage message)
        {
            if (message == null)
                return;
            var type = message.GetType();
            List<Subscription> targets;
            lock (sync)
            {
                subscriptions.RemoveAll(s => s.Action == null && !s.Target.IsAlive);
                targets = subscriptions.Where(s => s.MessageType == type || s.Derived && s.MessageType.IsAssignableFrom(type)).ToList();
            }
            foreach (var s in targets)
            {
                lock (sync)
                {
                    if (!subscriptions.Contains(s))
                        continue;
                }
                try
                {
                    if (s.Action != null)
                    {
                        s.Action.DynamicInvoke(message);
                    }
                    else
                    {
                        var target = s.Target.Target;
                        if (target != null)
                            s.Method.Invoke(target, new object[] { message });
                    }
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }
}
