/*
 * Shows a message box built from a DialogProcessContext and writes the user's choice back into
 * that context's Result. Context.Result is read before the box opens to pick the default button,
 * and it is overwritten afterwards with the chosen result. AvailableResults decides which buttons
 * appear. Each DialogProcessResult maps to the DialogButtons value of the same name, and the
 * returned DialogResult maps back the same way.
 */
using System.Collections.Generic;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Interactivity.Confirmation;
using Melnotro.Controls.Wpf.Dialogs;
using Melnotro.Infrastructure.Wpf.Interactivity;
using System.Windows;

namespace Melnotro.LayerStackManager.Module.DxpIntegration
{
    public class DxpDialogProcess : InteractiveProcessBase<DialogProcessContext>
    {
        #region Constructors

        public DxpDialogProcess(DialogProcessContext context, IDIContainer container)
            : base(context, container)
        {
        }

        #endregion Constructors

        #region InteractiveProcessBase Members

        public override void Run()
        {
            // The default button comes from the incoming Context.Result, so Run must be called
            // before that value is replaced. The icon is always Asterisk.
            DialogResult dialogResult = Melnotro.Controls.Wpf.Dialogs.MessageBox.Show(Context.DisplayName, Context.Description, GetDefaultButton(), MessageBoxImage.Asterisk, GetAvailableButtons());

            // A DialogResult outside the six cases below leaves Context.Result as it was, which is
            // the value used to pick the default button.
            switch (dialogResult)
            {
                case DialogResult.OK:
                    Context.Result = DialogProcessResult.Ok;
                    break;
                case DialogResult.Cancel:
                    Context.Result = DialogProcessResult.Cancel;
                    break;
                case DialogResult.Yes:
                    Context.Result = DialogProcessResult.Yes;
                    break;
                case DialogResult.No:
                    Context.Result = DialogProcessResult.No;
                    break;
                case DialogResult.Save:
                    Context.Result = DialogProcessResult.Save;
                    break;
                case DialogResult.Apply:
                    Context.Result = DialogProcessResult.Apply;
                    break;
            }
        }

        #endregion InteractiveProcessBase Members

        #region Private Methods

        private DialogButtons GetDefaultButton()
        {
            return ConvertDialogResultToDialogButton(Context.Result);
        }

        private DialogButtons[] GetAvailableButtons()
        {
            // A null or empty list still shows one button, Cancel, so the box can always be
            // closed.
            if (Context.AvailableResults == null || Context.AvailableResults.Count == 0)
            {
                return new DialogButtons[] { DialogButtons.Cancel };
            }

            // Buttons keep the order of AvailableResults. Duplicate entries are not removed.
            List<DialogButtons> dialoButtons = new List<DialogButtons>();

            foreach (DialogProcessResult item in Context.AvailableResults)
            {
                dialoButtons.Add(ConvertDialogResultToDialogButton(item));
            }

            return dialoButtons.ToArray();
        }

        private DialogButtons ConvertDialogResultToDialogButton(DialogProcessResult? result)
        {
            // When no result is preset, OK becomes the default button.
            if (result == null)
            {
                return DialogButtons.OK;
            }

            switch (result)
            {
                case DialogProcessResult.Ok:
                    return DialogButtons.OK;
                case DialogProcessResult.Cancel:
                    return DialogButtons.Cancel;
                case DialogProcessResult.Yes:
                    return DialogButtons.Yes;
                case DialogProcessResult.No:
                    return DialogButtons.No;
                case DialogProcessResult.Save:
                    return DialogButtons.Save;
                case DialogProcessResult.Apply:
                    return DialogButtons.Apply;
                // Any other enum value falls back to OK, the same as null.
                default:
                    return DialogButtons.OK;
            }
        }

        #endregion Private Methods
    }
}
