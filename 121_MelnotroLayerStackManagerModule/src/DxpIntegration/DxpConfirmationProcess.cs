/*
 * Answers a confirmation request by showing a modal No/Yes message box. The box uses the context's
 * description as its text and the display name as its caption, and the answer is stored back into
 * the context's Result.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Interactivity.Confirmation;
using Melnotro.Infrastructure.Wpf.Interactivity;

namespace Melnotro.LayerStackManager.Module.DxpIntegration
{
    public class DxpConfirmationProcess : InteractiveProcessBase<ConfirmationProcessContext>
    {
        public DxpConfirmationProcess(ConfirmationProcessContext context, IDIContainer container)
            : base(context, container)
        { }

        public override void Run()
        {
            // ConfirmNoYes returns true only for Yes; any other outcome is recorded as No.
            if (MessageBox.ConfirmNoYes(Context.Description, 
                                        Context.DisplayName,
                                        null))
            {
                Context.Result = ConfirmationResult.Yes;
            }
            else
            {
                Context.Result = ConfirmationResult.No;
            }
        }
    }
}
