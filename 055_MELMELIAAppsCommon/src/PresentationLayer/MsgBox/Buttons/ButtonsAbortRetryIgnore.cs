/*
 * Supplies an Abort, Retry, Ignore button row by passing those three button details to the shared
 * triple-button base.
 */
namespace MELMELIA.AppsCommon.PresentationLayer.MsgBox.Buttons
{
	internal partial class ButtonsAbortRetryIgnore : TripleMessageBoxButtonControl
	{
		public ButtonsAbortRetryIgnore()
			: base(ButtonsControl.ButtonDetails.Abort, ButtonsControl.ButtonDetails.Retry, ButtonsControl.ButtonDetails.Ignore)
		{
			InitializeComponent();
		}
	}
}
