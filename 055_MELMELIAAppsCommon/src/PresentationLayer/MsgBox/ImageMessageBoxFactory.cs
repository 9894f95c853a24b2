/*
 * Builds an image message box form from a parameter object. It combines an image control made with
 * the injected image factory, a buttons control chosen from the WinForms MessageBoxButtons value,
 * a system icon, and a formatted title. The first Create overload uses TitleFormatter.Default, and
 * the second lets callers pass their own formatter.
 */
using System;
using System.Windows.Forms;
using MELMELIA.XJEase.Runtime;
using MELMELIA.AppsCommon.PresentationLayer.MsgBox.Buttons;

namespace MELMELIA.AppsCommon.PresentationLayer.MsgBox
{
    /// <remarks>
    /// Currently no need to release.
    /// </remarks>
    [RegisterSingletonTypeAs(MinimumLifetimeScope = IoC.LifetimeScope.MessageBox)]
    public class ImageMessageBoxFactory
    {
        private readonly Image.Factory m_imageFactory;

        public ImageMessageBoxFactory(Image.Factory imageFactory)
        {
            m_imageFactory = imageFactory;
        }

        public Form Create(IImageMessageBoxParams msgBoxParams)
        {
            return Create(msgBoxParams, TitleFormatter.Default);
        }

        /// <summary>
        /// The image, buttons, icon and title are all built before the ImageMessageBox constructor
        /// runs; ShowControlBox decides whether the caption bar shows the control box.
        /// </summary>
        public Form Create(IImageMessageBoxParams msgBoxParams, TitleFormatter titleFormatter)
        {
            MessageBoxImageControl imageControl = CreateImageControl(msgBoxParams);
            ButtonsControl buttonsControl = CreateButtonsControl(msgBoxParams.Buttons);
            System.Drawing.Icon icon = GetIcon(msgBoxParams.Icon);
            string title = titleFormatter.FormatTitle(msgBoxParams.Title);

            return new ImageMessageBox(buttonsControl, imageControl, title, icon) { ControlBox = msgBoxParams.ShowControlBox };
        }

        private MessageBoxImageControl CreateImageControl(IImageMessageBoxParams msgBoxParams)
        {
            // The factory delegate itself is handed to the control, together with the image
            // description and the message text.
            return new MessageBoxImageControl(m_imageFactory, msgBoxParams.Image, msgBoxParams.Message);
        }

        private static ButtonsControl CreateButtonsControl(MessageBoxButtons buttons)
        {
            // Each of the six WinForms button sets maps to its own control; any other value, such
            // as an out-of-range integer cast to the enum, throws ArgumentException before any
            // form is built.
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    return new ButtonsOk();
                case MessageBoxButtons.OKCancel:
                    return new ButtonsOkCancel();
                case MessageBoxButtons.AbortRetryIgnore:
                    return new ButtonsAbortRetryIgnore();
                case MessageBoxButtons.YesNoCancel:
                    return new ButtonsYesNoCancel();
                case MessageBoxButtons.YesNo:
                    return new ButtonsYesNo();
                case MessageBoxButtons.RetryCancel:
                    return new ButtonsRetryCancel();

                default:
                    throw new ArgumentException($"Unexpected MessageBoxButtons value {buttons}");
            }
        }

        private static System.Drawing.Icon GetIcon(MessageBoxIcon icon)
        {
            // Because MessageBoxIcon aliases share values, Error and Stop match Hand, Warning
            // matches Exclamation, and Information matches Asterisk.
            switch (icon)
            {
                case MessageBoxIcon.Hand:
                    return System.Drawing.SystemIcons.Hand;
                case MessageBoxIcon.Question:
                    return System.Drawing.SystemIcons.Question;
                case MessageBoxIcon.Exclamation:
                    return System.Drawing.SystemIcons.Exclamation;
                case MessageBoxIcon.Asterisk:
                    return System.Drawing.SystemIcons.Asterisk;

                default:
                    // For None or any unlisted value, null is passed straight to the
                    // ImageMessageBox constructor.
                    return null;
            }
        }
    }
}
