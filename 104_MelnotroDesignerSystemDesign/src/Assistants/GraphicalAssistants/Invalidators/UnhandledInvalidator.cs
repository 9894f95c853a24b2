/*
 * Acts as the fallback invalidator when no type-specific invalidator matches a message. It handles
 * only command transaction messages and refreshes properties after a committed transaction that
 * reports changes.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours;
using Melnotro.Infrastructure.Commands.Messages;
using Melnotro.Infrastructure.Commands.Messages.Infos;
using System;
using System.Linq;

namespace Melnotro.Designer.SystemDesign.Assistants.GraphicalAssistants.Invalidators
{
    /// <summary>
    /// Class used to act after unhandled messages. Derived from <see cref="InvalidatorBase"/>.
    /// </summary>
    public class UnhandledInvalidator : InvalidatorBase
    {
        public UnhandledInvalidator()
        {
            Register<CommandTransactionMessage>(ProcessCommitTransaction());
        }

        private Action<CommandTransactionMessage> ProcessCommitTransaction()
        {
            return message =>
            {
                var info = message.Info as CommitTransactionInfo;
                // Other transaction infos, and commits without changes, skip the refresh, while
                // DrawingItemInvalidator refreshes on every transaction message.
                if (info != null && info.WasChanges)
                {
                    InvalidateBehaviour behaviour = new InvalidateBehaviour(Context);
                    behaviour.InvalidateProperties();
                }
            };
        }
    }
}
