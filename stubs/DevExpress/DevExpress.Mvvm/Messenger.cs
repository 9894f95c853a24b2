// Stand-in for DevExpress.Mvvm: messenger delivering messages to registered receivers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Mvvm
{
    public enum ActionReferenceType { WeakReference, StrongReference }

    public interface IMessenger
    {
        void Register<TMessage>(object recipient, object token, bool receiveInheritedMessages, Action<TMessage> action);
        void Send<TMessage>(TMessage message, Type messageTargetType, object token);
        void Unregister(object recipient);
        void Unregister<TMessage>(object recipient, object token, Action<TMessage> action);
    }

    public static class MessengerExtensions
    {
        public static void Register<TMessage>(this IMessenger messenger, object recipient, Action<TMessage> action)
            => messenger.Register(recipient, null, false, action);

        public static void Register<TMessage>(this IMessenger messenger, object recipient, object token, Action<TMessage> action)
            => messenger.Register(recipient, token, false, action);

        public static void Register<TMessage>(this IMessenger messenger, object recipient, bool receiveInheritedMessages, Action<TMessage> action)
            => messenger.Register(recipient, null, receiveInheritedMessages, action);

        public static void Send<TMessage>(this IMessenger messenger, TMessage message)
            => messenger.Send(message, null, null);

        public static void Send<TMessage>(this IMessenger messenger, TMessage message, object token)
            => messenger.Send(message, null, token);

        public static void Unregister<TMessage>(this IMessenger messenger, object recipient)
            => messenger.Unregister<TMessage>(recipient, null, null);

        public static void Unregister<TMessage>(this IMessenger messenger, object recipient, Action<TMessage> action)
            => messenger.Unregister(recipient, null, action);
    }

    public class Messenger : IMessenger
    {
        private class Registration
        {
            public WeakReference Recipient;
            public object Token;
            public bool ReceiveInherited;
            public Type MessageType;
            public Delegate Action;
        }

        private static IMessenger defaultMessenger;
        private readonly List<Registration> registrations = new List<Registration>();

        public Messenger() { }
        public Messenger(bool isMultiThreadSafe, ActionReferenceType actionReferenceType) { }

        public static IMessenger Default
        {
            get => defaultMessenger ?? (defaultMessenger = new Messenger());
            set => defaultMessenger = value;
        }

        public void Register<TMessage>(object recipient, object token, bool receiveInheritedMessages, Action<TMessage> action)
        {
            lock (registrations)
                registrations.Add(new Registration
                {
                    Recipient = new WeakReference(recipient), Token = token, ReceiveInherited = receiveInheritedMessages,
                    MessageType = typeof(TMessage), Action = action
                });
        }

        public void Send<TMessage>(TMessage message, Type messageTargetType, object token)
        {
            List<Registration> targets;
            lock (registrations)
            {
                registrations.RemoveAll(r => !r.Recipient.IsAlive);
                Type messageType = message?.GetType() ?? typeof(TMessage);
                targets = registrations.Where(r =>
                    Equals(r.Token, token)
                    && (r.MessageType == typeof(TMessage) || r.MessageType == messageType || (r.ReceiveInherited && r.MessageType.IsAssignableFrom(messageType)))
                    && (messageTargetType == null || messageTargetType.IsInstanceOfType(r.Recipient.Target))).ToList();
            }
            foreach (var target in targets)
                target.Action.DynamicInvoke(message);
        }

        public void Unregister(object recipient)
        {
            lock (registrations)
                registrations.RemoveAll(r => !r.Recipient.IsAlive || r.Recipient.Target == recipient);
        }

        public void Unregister<TMessage>(object recipient, object token, Action<TMessage> action)
        {
            lock (registrations)
                registrations.RemoveAll(r => !r.Recipient.IsAlive
                    || (r.Recipient.Target == recipient && r.MessageType == typeof(TMessage)
                        && (token == null || Equals(r.Token, token)) && (action == null || Equals(r.Action, action))));
        }
    }
}
