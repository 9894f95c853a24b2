using Melnotro.Infrastructure.Commands.Messages;
using Melnotro.Infrastructure.Implementation;
using Infrastructure.Messaging.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Primitives;

namespace Melnotro.Designer.SystemDesign.Assistants.GraphicalAssistants.Invalidators
{
    /// <summary>
    /// Basic class implementing ideology of behaviours of invalidator messages. 
    /// </summary>
    public abstract class InvalidatorBase : IGraphicalInvalidator
    {
        public DocumentContext Context { get; private set;} 

        /// <summary>
        /// Keyed by exact message type; derived message types do not reach a base type's action.
        /// </summary>
        protected readonly Dictionary<Type, Action<IMessage>> MessageTypeToActions = new Dictionary<Type, Action<IMessage>>(); 

        /// <summary>
        /// Registers the action on appropriate message.
        /// </summary>
        /// <param name="action">
        /// Method that will be performed.
        /// </param>
        /// <typeparam name="TMessage">
        /// Type of <see cref="IMessage"/>.
        /// </typeparam>
        public void Register<TMessage>(Action<TMessage> action) where TMessage : IMessage
        {
            Type messageType = typeof(TMessage);

            // The first action registered for a message type wins; later registrations for it are
            // ignored.
            if (!MessageTypeToActions.ContainsKey(messageType))
            {
                // The wrapper casts back to TMessage; it is reached only for messages whose type
                // equals the key.
                MessageTypeToActions.Add(messageType, message => action((TMessage)message));
            }
        }

        /// <summary>
        /// Whether message contains in <see cref="MessageTypeToActions"/>.
        /// </summary>
        /// <param name="message">
        /// Message to find in <see cref="MessageTypeToActions"/>.
        /// </param>
        /// <returns>
        /// <see cref="true"/> if <paramref name="message"/> contains in <see cref="MessageTypeToActions"/>. Otherwise, <see cref="false"/>.
        /// </returns>
        public virtual bool IsRegistered(IMessage message)
        {
            Type messageType = message.GetType();
            return MessageTypeToActions.ContainsKey(messageType);
        }

        /// <summary>
        /// Performs the <paramref name="message"/> if it is registered in <see cref="MessageTypeToActions"/>.
        /// </summary>
        /// <param name="message">
        /// Message to perform.
        /// </param>
        public virtual void ProcessMessage(IMessage message)
        {
            Type messageType = message.GetType();

            // Messages of unregistered types are ignored.
            if (MessageTypeToActions.ContainsKey(messageType))
            {
                MessageTypeToActions[messageType](message);
            }
        }

        /// <summary>
        /// Initialize message container with <see cref="DocumentContext"/>.
        /// </summary>
        /// <param name="context">
        /// Instance of <see cref="DocumentContext"/> to be assigned to <see cref="Context"/>.
        /// </param>
        public void Initialize(DocumentContext context)
        {
            Context = context;
        }
    }
}
