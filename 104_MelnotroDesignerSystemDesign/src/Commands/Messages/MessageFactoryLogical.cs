/*
 * Logical-side message factory. GetCommandMessages forwards each call, with its command, context
 * id, invert flag and message list, to a private helper for module-entry logical connection
 * changes. Whatever that helper appends is the factory's entire output.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Messages;
using Melnotro.Infrastructure.Commands.Implementation;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Messages.Factories;
using Melnotro.Infrastructure.Commands.Types;
using Infrastructure.Messaging.Implementation;
using System;

namespace Melnotro.Designer.SystemDesign.Commands.Messages
{
    public class MessageFactoryLogical : MessageFactoryBase
    {
        private void GetModuleEntryLogicalConnectionChangeMessages(ICommand command, Int32 contextId, Boolean invertOperations, MessageList messageList)
        {
        }

        /// <summary>
        /// Entry point the message pipeline calls for each command. All of its result comes from
        /// the helper above.
        /// </summary>
        public override void GetCommandMessages(ICommand command, Int32 contextId, Boolean invertOperations, MessageList messageList)
        {
            this.GetModuleEntryLogicalConnectionChangeMessages(command, contextId, invertOperations, messageList);
        }
    }
}
