/*
 * Turns commands into messages for the graphical side. When a command implements
 * IInvalidateVisualCommand, one InvalidateVisualMessage is appended to the supplied list. That
 * message carries the command's sender, target, logical target, type and items type.
 */
using System;
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Messages;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Commands.Messages.Factories;
using Infrastructure.Messaging.Implementation;

namespace Melnotro.Designer.SystemDesign.Commands.Messages
{
    public class MessageFactoryGraphical : MessageFactoryBase
    {
        public override void GetCommandMessages(ICommand command,
                                                Int32 contextId,
                                                Boolean invertOperations,
                                                MessageList messageList)
        {
            // Commands of any other kind fall through and leave messageList unchanged.
            var invalidateVisualCommand = command as IInvalidateVisualCommand;
            if (invalidateVisualCommand != null)
                messageList.Add<IInvalidateVisualMessage>(new InvalidateVisualMessage(invalidateVisualCommand.Sender,
                                                                                      invalidateVisualCommand.Target,
                                                                                      invalidateVisualCommand.LogicalTarget,
                                                                                      invalidateVisualCommand.Type,
                                                                                      invalidateVisualCommand.ItemsType));

        }
    }
}
