using System;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Messages;
using Melnotro.Infrastructure.Commands.Messages;

namespace Melnotro.Designer.SystemDesign.Assistants.GraphicalAssistants.Invalidators
{
    /// <summary>
    /// Class used to act after drawing-type items messages.
    /// </summary>
    public class DrawingItemInvalidator : InvalidatorBase
    {
        /// <summary>
        /// Every drawing item invalidator redraws on visual messages and refreshes property views
        /// on every transaction message.
        /// </summary>
        public DrawingItemInvalidator()
        {
            Register<InvalidateVisualMessage>(ProcessInvalidate());
            Register<CommandTransactionMessage>(ProcessCommitTransaction());
        }

        /// <summary>
        /// Provides the action for commit transaction messages.
        /// </summary>
        /// <returns>
        /// Provided instance of <see cref="Action{T}"/> of <see cref="CommandTransactionMessage"/>.
        /// </returns>
        private Action<CommandTransactionMessage> ProcessCommitTransaction()
        {
            // Unlike UnhandledInvalidator, this refreshes properties whether or not the
            // transaction made changes.
            return message =>
            {
                InvalidateBehaviour behaviour = new InvalidateBehaviour(Context);
                behaviour.InvalidateProperties();
            };
        }

        /// <summary>
        /// Provides the action for invalidate messages.
        /// </summary>
        /// <returns>
        /// Provided instance of <see cref="Action{T}"/> of <see cref="InvalidateVisualMessage"/>.
        /// </returns>
        private Action<InvalidateVisualMessage> ProcessInvalidate()
        {
            return message =>
            {
                InvalidateBehaviour behaviour = new InvalidateBehaviour(Context);
                // The container is set from the message target before invalidation so the right
                // items are redrawn.
                behaviour.InitializeContainer(message.Target);
                behaviour.Invalidate(message.Type, message.ItemsType);
            };
        }
    }
}
