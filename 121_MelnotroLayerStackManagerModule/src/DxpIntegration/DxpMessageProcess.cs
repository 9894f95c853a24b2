/*
 * Shows a modal message box for a message context, picking the info, warning or error box from the
 * context's message type and giving it a matching title. Any other message type value matches no
 * case, so nothing is shown.
 */
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Interactivity.Confirmation;
using Melnotro.Infrastructure.Wpf.Interactivity;

namespace Melnotro.LayerStackManager.Module.DxpIntegration
{
    public class DxpMessageProcess : InteractiveProcessBase<MessageProcessContext>
    {
        public DxpMessageProcess(MessageProcessContext context, IDIContainer container)
            : base(context, container)
        {
        }

        public override void Run()
        {
            switch (Context.MessageType)
            {
                case MessageType.Info:
                    Controls.Wpf.MessageBox.ShowInfo(Context.Description, "Information");
                    break;

                case MessageType.Warning:
                    Controls.Wpf.MessageBox.ShowWarning(Context.Description, "Warning");
                    break;

                case MessageType.Error:
                    Controls.Wpf.MessageBox.ShowError(Context.Description, "Error");
                    break;
            }
        }
    }
}
