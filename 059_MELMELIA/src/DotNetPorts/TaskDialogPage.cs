/*
 * Holds the content and options of one native task dialog page and shows it in one of two ways:
 * through TaskDialogIndirect, or by swapping it into a running dialog with a navigate message. It
 * also turns the native callback notifications into events and control state updates. All settings
 * live in one TaskDialogConfig, and the nested preparer fills in the control-dependent flags,
 * button arrays and texts just before each native call, then frees the arrays afterwards. Binding
 * to a TaskDialog binds every control to the page. While the page is bound, structural properties
 * throw, but caption, heading, text and icon changes are pushed to the live window by messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using MELMELIA.Common;
using MELMELIA.DotNetPorts.Win32;
using MELMELIA.Win32;

namespace MELMELIA.DotNetPorts
{
    public class TaskDialogPage
    {
		#region Protected members

		/// <summary>
		/// One config is reused for every display and navigation of this page. The preparer insists
		/// its button pointers are zero on entry, so they have to be freed between uses.
		/// </summary>
		protected readonly TaskDialogConfig m_taskDialogConfig = new TaskDialogConfig();
		private TaskDialog m_boundDialog;
	    private TaskDialogIcon m_mainIcon;
	    private TaskDialogVerificationCheckBox m_verificationCheckBox;
	    private TaskDialogFootnote m_footNote;
	    private TaskDialogExpander m_expander;
	    private TaskDialogProgressBar m_progressBar;
	    private TaskDialogButtonCollection m_buttons = new TaskDialogButtonCollection();
	    private TaskDialogRadioButtonCollection m_radioButtons = new TaskDialogRadioButtonCollection();
	    private TaskDialogTimerCallbackProc m_timerCallback;

		/// <summary>
		/// Set from the start of a navigation until the Navigated notification reaches the new
		/// page's callback. The text and icon setters throw while it is set.
		/// </summary>
		protected bool Navigating { get; set; }
		/// <summary>
		/// The first button flagged as a cancel button, or the shared TaskDialogButton.Cancel when
		/// none is flagged. It is used for a close with ID 0 and for the native cancel ID.
		/// </summary>
		private TaskDialogButton CancelButton => Buttons?.FirstOrDefault(b => b.IsCancelButton) ?? TaskDialogButton.Cancel;

		#endregion

		#region Events

		public event EventHandler Created;
	    public event EventHandler Destroyed;
	    public event EventHandler HelpRequest;
	    public event EventHandler<TaskDialogLinkClickedEventArgs> LinkClicked;

        #endregion

        /// <summary>Initialises a new instance of the <see cref="TaskDialogPage"/> class.</summary>
        public TaskDialogPage()
	    {
		    // Routing the native callback to this instance means notifications go to whichever
		    // page's config was last handed to the native side, including after a navigation.
		    m_taskDialogConfig.pfCallbackProc = CallbackProc;
		    // Links both default collections to this page. The Buttons and RadioButtons setters
		    // keep that link in step when a collection is replaced.
		    m_buttons.BoundPage = this;
			m_radioButtons.BoundPage = this;
        }

		/// <summary>
		/// Replaces this page in its running dialog with page. The new page is prepared and sent
		/// over, then this page is unbound so its controls release the dialog. It expects this page
		/// to be bound. Navigating is cleared here in finally, while the new page keeps its own
		/// flag set until its callback sees Navigated.
		/// </summary>
		public void Navigate(TaskDialogPage page)
		{
			page.AgainstNull(nameof(page));

			try
			{
				Navigating = true;
				page.NavigateToPageInDialog(BoundDialog);
				BoundDialog = null;
			}
			finally
			{
				Navigating = false;
			}
		}

		/// <summary>
		/// Shows this page through TaskDialogIndirect, which blocks until the dialog closes, with
		/// every callback notification arriving during the call. It returns the button that closed
		/// the dialog, looked up on the dialog's current page because navigation may have replaced
		/// this one. A failing HRESULT becomes a thrown exception only after the unbinding in
		/// finally has run.
		/// </summary>
		internal TaskDialogButton DisplayPageInDialog(TaskDialog dialog)
	    {
			int hr = 1;
		    int selectedButtonID = 0;

			// Fix invalid buttons (i.e. buttons that should have labels) then prepare them for use
			ValidateControls();

		    try
		    {
			    // The dialog must be bound before the preparer is built, because PrepareConfig
			    // reads its startup location and owner handle.
			    BoundDialog = dialog;

				// The preparer fills in the control-dependent parts of the config. Its dispose
				// frees the native button arrays once the dialog has closed.
				using (new TaskDialogConfigPreparer(this, m_taskDialogConfig))
				    hr = CommCtrl.TaskDialogIndirect(m_taskDialogConfig, out selectedButtonID, out _, out _);
			}
		    finally
		    {
				// The page, and any page navigated to, is unbound whether the dialog closed
				// normally or threw.
				BoundDialog = null;
				if (dialog.CurrentPage != null)
					dialog.CurrentPage.BoundDialog = null;
			}

		    if (hr != HResults.S_OK)
				throw Marshal.GetExceptionForHR(hr);

		    if (selectedButtonID == 0 || selectedButtonID == TaskDialogButtonStructure.ButtonIDCancel)
			    return dialog.CurrentPage.CancelButton;

		    // IDs are given by position in the whole collection, hidden buttons included, so
		    // subtracting the first custom ID gives the index. With buttons A, hidden B and C,
		    // button C carries ButtonIDFirstCustom + 2 and maps back to Buttons[2].
		    return dialog.CurrentPage.Buttons[selectedButtonID - TaskDialogButtonStructure.ButtonIDFirstCustom];
	    }

		/// <summary>
		/// Builds this page's config, copies it into unmanaged memory and sends it to the running
		/// dialog window with the navigate message. SendMessage returns only after the window has
		/// handled the message, so the copy and the button arrays freed afterwards are still valid
		/// while they are read. If anything fails before the send, this page and its controls are
		/// unbound again.
		/// </summary>
		private void NavigateToPageInDialog(TaskDialog dialog)
		{
			bool navigateMessageSent = false;

			// Fix invalid buttons (i.e. buttons that should have labels) then prepare them for use
			ValidateControls();
			IntPtr navConfigPtr = IntPtr.Zero;

			try
			{
				// This flag stays set after the method returns; only the Navigated notification in
				// this page's callback clears it.
				Navigating = true;
				BoundDialog = dialog;

				using (new TaskDialogConfigPreparer(this, m_taskDialogConfig))
				{
					navConfigPtr = Marshal.AllocHGlobal(Marshal.SizeOf(m_taskDialogConfig));
					// fDeleteOld is false because the block was just allocated and holds no
					// earlier marshalled data.
					Marshal.StructureToPtr(m_taskDialogConfig, navConfigPtr, false);
					User.SendMessage(dialog.Handle, WindowsMessage.TdmNavigatePage, IntPtr.Zero, navConfigPtr);
					navigateMessageSent = true;
				}
			}
			finally
			{
				if (navConfigPtr != IntPtr.Zero)
					Marshal.FreeHGlobal(navConfigPtr);
				if (!navigateMessageSent)
					BoundDialog = null;
			}
		}

		internal void ThrowIfNavigating()
		{
			if (Navigating)
				throw new InvalidOperationException("The requested operation cannot be performed " +
														"while the TaskDialog is navigating to a new page.");
		}

		/// <summary>
		/// CallerMemberName fills in the calling setter's name, so the message names the property
		/// being set.
		/// </summary>
		protected void ThrowIfBound([CallerMemberName] string propertyName = "<unknown>")
		{
			if (BoundDialog != null)
				throw new InvalidOperationException($"The property '{propertyName}' of a TaskDialog " +
				                                    $"cannot be set while the page is bound to a TaskDialog.");
		}

		internal void UpdateDialogState(WindowsMessage msg, IntPtr wParam, IntPtr lParam)
		{
			// With no bound dialog the message is dropped, so setters on an unshown page change
			// only the stored config.
			BoundDialog?.SendMessageToDialog(msg, wParam, lParam);
		}

		internal void UpdateDialogState(WindowsMessage msg, int controlId, bool state)
		{
			// Sends the control ID in wParam and the state as lParam 1 or 0.
			UpdateDialogState(msg, (IntPtr) controlId, state ? (IntPtr) 1 : IntPtr.Zero);
		}

		internal void PerformDialogOperation(WindowsMessage msg, int controlID)
		{
			// Sends a control ID with a zero lParam, for messages that act on a control rather
			// than set a state.
			UpdateDialogState(msg, (IntPtr) controlID, IntPtr.Zero);
		}

		internal void SetDialogElementText(TaskDialogElements element, string newText)
		{
			SetDialogText(WindowsMessage.TdmSetElementText, (IntPtr) (int) element, newText);
		}

		internal void SetDialogCaptionText(string newText)
		{
			SetDialogText(WindowsMessage.SetText, IntPtr.Zero, newText);
		}

		/// <summary>
		/// Copies the text to a Unicode block for the duration of the send and frees it in finally,
		/// even if the send throws. The copy is made even when no dialog is bound.
		/// </summary>
		private void SetDialogText(WindowsMessage msg, IntPtr wParam, string newText)
		{
			IntPtr newTextPtr = IntPtr.Zero;

			try
			{
				// Passing lParam as an IntPtr allows lParam to be an actual string (lParam is also a Unicode string)
				newTextPtr = Marshal.StringToHGlobalUni(newText);

				UpdateDialogState(msg, wParam, newTextPtr);
			}
			finally
			{
				Marshal.FreeHGlobal(newTextPtr);
			}
		}

		#region Event handling

		protected virtual void OnCreated(EventArgs e)
	    {
		    Created?.Invoke(this, e);
	    }

	    protected virtual void OnDestroyed(EventArgs e)
	    {
		    Destroyed?.Invoke(this, e);
	    }

	    protected virtual void OnHelpRequest(EventArgs e)
	    {
		    HelpRequest?.Invoke(this, e);
	    }

	    protected virtual void OnLinkClicked(TaskDialogLinkClickedEventArgs e)
	    {
		    LinkClicked?.Invoke(this, e);
	    }

	    #endregion

		#region Message handling

		/// <summary>
		/// A page with no buttons gets a single OK. It is added to the page's own collection and
		/// stays there after the dialog closes.
		/// </summary>
		private void ValidateControls()
		{
			if (!Buttons.Any())
				Buttons.Add(TaskDialogButton.OK);
		}

		/// <summary>
		/// Native notification handler for the page whose config is shown. For button clicks, 0
		/// lets the dialog close and 1 keeps it open. For the timer, the callback's result is
		/// passed through. Every other case falls through to return 1.
		/// </summary>
		private int CallbackProc(IntPtr hwnd, TaskDialogNotificationMessage msg, IntPtr wParam, IntPtr lParam, IntPtr refData)
		{
			switch (msg)
			{
				// This is the first message sent to the task dialog callback function
				case TaskDialogNotificationMessage.Created:
					// The handle is recorded before the controls are initialised and Created is
					// raised, so anything they send can reach the window.
					BoundDialog.Handle = hwnd;

					// We now need to perform additional per-control initialisations
					foreach (TaskDialogControl control in Controls)
					{
						control.InitialiseControl();
					}

					OnCreated(EventArgs.Empty);
					break;
				// This is the last message sent to the task dialog callback function
				case TaskDialogNotificationMessage.Destroyed:
					OnDestroyed(EventArgs.Empty);
					break;
				case TaskDialogNotificationMessage.Timer:
					// With no timer callback the result is 0.
					return TimerCallback?.Invoke(this, (int) wParam) ?? 0;
				case TaskDialogNotificationMessage.ExpandoButtonClicked:
					// Only the expander's stored state is updated, with a nonzero wParam meaning
					// expanded. The page's config is left as it is.
					Expander?.InternalUpdateExpandedState(wParam != IntPtr.Zero);
					break;
				case TaskDialogNotificationMessage.Help:
					OnHelpRequest(EventArgs.Empty);
					break;
				case TaskDialogNotificationMessage.HyperlinkClicked:
					// lParam points at the link's Unicode text, which is read into a managed
					// string before handlers run.
					OnLinkClicked(new TaskDialogLinkClickedEventArgs(Marshal.PtrToStringUni(lParam)));
					break;
				case TaskDialogNotificationMessage.VerificationClicked:
					Verification?.InternalUpdateCheckedState(wParam != IntPtr.Zero);
					break;
				case TaskDialogNotificationMessage.ButtonClicked:
					
					// A zero ID skips the lookup and lets the dialog close.
					if (wParam == IntPtr.Zero)
						return HResults.S_OK;

					// Button IDs follow collection positions, as in DisplayPageInDialog; the
					// native cancel ID maps to CancelButton instead.
					TaskDialogButton clickedButton = ((int) wParam == TaskDialogButtonStructure.ButtonIDCancel ? 
																	CancelButton : 
																	Buttons[(int)wParam - TaskDialogButtonStructure.ButtonIDFirstCustom]);

					// A help button raises HelpRequest first, then its own click notification.
					if (clickedButton.IsHelpButton) {
						OnHelpRequest(EventArgs.Empty);
					}

					// Notify any subscribers to the button's custom click event
					clickedButton.NotifyClicked();

					// If the button has not been configured to close the dialog then the
					// click event has been cancelled
					if (!clickedButton.AllowCloseDialog)
						return 1;
					return HResults.S_OK;
				case TaskDialogNotificationMessage.RadioButtonClicked:
					for (int i = 0; i < RadioButtons.Count; i++)
					{
						// Only the radio whose position equals wParam minus the first custom ID
						// ends up checked. For example, wParam ButtonIDFirstCustom + 1 checks
						// RadioButtons[1] and clears the rest.
						RadioButtons[i].InternalUpdateCheckedState(i == (int) wParam - TaskDialogButtonStructure.ButtonIDFirstCustom);
					}
					break;
				case TaskDialogNotificationMessage.Navigated:
					// Arrives at the new page's callback and ends the flag that
					// NavigateToPageInDialog left set.
					Navigating = false;
					break;
			}

			return 1;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Flag-backed properties like this one change the config only when the value differs and
		/// throw if the page is bound, so a change takes effect at the next display.
		/// </summary>
		public bool AllowCancel
	    {
		    get => m_taskDialogConfig.GetFlagState(TaskDialogFlags.AllowDialogCancellation);
		    set => SetFlagStateWithChecks(TaskDialogFlags.AllowDialogCancellation, value);
	    }

	    public bool AllowMinimize
	    {
		    get => m_taskDialogConfig.GetFlagState(TaskDialogFlags.CanBeMinimised);
		    set => SetFlagStateWithChecks(TaskDialogFlags.CanBeMinimised, value);
	    }

	    /// <summary>
	    /// Setting a dialog binds every control to this page and makes this page the dialog's
	    /// CurrentPage. Setting null unbinds every control but leaves the dialog's CurrentPage
	    /// untouched.
	    /// </summary>
	    public TaskDialog BoundDialog
	    {
		    get => m_boundDialog;
		    protected private set
		    {
				m_boundDialog = value;

			    foreach (TaskDialogControl control in Controls)
			    {
				    control.Bind(m_boundDialog != null ? this : null);
			    }

			    if (m_boundDialog != null)
			    {
				    // Update dialog's current (active) page if required
				    m_boundDialog.CurrentPage = this;
			    }
		    }
	    }

	    /// <summary>
	    /// Replacing the collection is refused while bound. The old collection is detached from
	    /// this page and the new one attached.
	    /// </summary>
	    public TaskDialogButtonCollection Buttons
	    {
		    get => m_buttons;
		    set
		    {
			    if (m_buttons == value)
				    return;

			    ThrowIfBound();

			    if (m_buttons != null)
					m_buttons.BoundPage = null;

			    m_buttons = value;

			    if (m_buttons != null)
					m_buttons.BoundPage = this;
		    }
	    }

	    /// <summary>
	    /// Caption, Heading and Text update the stored config and then, if a dialog is bound, the
	    /// live window. They are refused only during navigation, not while bound.
	    /// </summary>
	    public string Caption
	    {
		    get => m_taskDialogConfig.pszWindowTitle;
		    set
		    {
			    if (Caption == value)
				    return;

			    ThrowIfNavigating();

			    m_taskDialogConfig.pszWindowTitle = value;
			    SetDialogCaptionText(value);
		    }
	    }

		/// <summary>
		/// Honoured only if the button is in Buttons when the config is prepared; otherwise the
		/// default ID passed is 0.
		/// </summary>
		public TaskDialogButton DefaultButton { get; set; }

	    /// <summary>
	    /// Expander, Footnote, ProgressBar, TimerCallback and Verification can be swapped only
	    /// while unbound, because their presence shapes the prepared config.
	    /// </summary>
	    public TaskDialogExpander Expander
	    {
		    get => m_expander;
		    set
		    {
			    if (m_expander == value)
				    return;

			    ThrowIfBound();

				m_expander = value;
		    }
	    }

	    public TaskDialogFootnote Footnote
	    {
		    get => m_footNote;
		    set
		    {
			    if (m_footNote == value)
				    return;

			    ThrowIfBound();

			    m_footNote = value;
		    }
	    }

	    public string Heading
	    {
		    get => m_taskDialogConfig.pszMainInstruction;
		    set
		    {
			    if (Heading == value)
				    return;

			    ThrowIfNavigating();

			    m_taskDialogConfig.pszMainInstruction = value;
			    SetDialogElementText(TaskDialogElements.MainInstruction, value);
		    }
	    }

	    public TaskDialogIcon Icon
	    {
		    get => m_mainIcon;
		    set
		    {
			    if (m_mainIcon == value)
				    return;

			    ThrowIfNavigating();

			    m_mainIcon = value;

			    // The icon's handle value goes into both the config and the live update message; a
			    // null icon sends zero.
			    m_taskDialogConfig.mainIcon = m_mainIcon?.IconHandle ?? IntPtr.Zero;
			    UpdateDialogState(WindowsMessage.TdmUpdateIcon, IntPtr.Zero, m_taskDialogConfig.mainIcon);
		    }
	    }

	    public bool LinksEnabled
	    {
		    get => m_taskDialogConfig.GetFlagState(TaskDialogFlags.EnableHyperlinks);
		    set => SetFlagStateWithChecks(TaskDialogFlags.EnableHyperlinks, value);
	    }

	    public TaskDialogProgressBar ProgressBar
	    {
		    get => m_progressBar;
		    set
		    {
			    if (m_progressBar == value)
				    return;

			    ThrowIfBound();

			    m_progressBar = value;
		    }
	    }

	    /// <summary>
	    /// Follows the same detach and attach rule as Buttons.
	    /// </summary>
	    public TaskDialogRadioButtonCollection RadioButtons
	    {
		    get => m_radioButtons;
		    set
		    {
			    if (m_radioButtons == value)
				    return;

			    ThrowIfBound();

			    if (m_radioButtons != null)
					m_radioButtons.BoundPage = null;

			    m_radioButtons = value;

			    if (m_radioButtons != null)
					m_radioButtons.BoundPage = this;
		    }
	    }

	    public bool RightToLeftLayout
	    {
		    get => m_taskDialogConfig.GetFlagState(TaskDialogFlags.RtlLayout);
		    set => SetFlagStateWithChecks(TaskDialogFlags.RtlLayout, value);
	    }

	    public bool SizeToContent
	    {
		    get => m_taskDialogConfig.GetFlagState(TaskDialogFlags.SizeToContent);
		    set => SetFlagStateWithChecks(TaskDialogFlags.SizeToContent, value);
	    }

	    public string Text
	    {
		    get => m_taskDialogConfig.pszContent;
		    set
		    {
			    if (Text == value)
				    return;

			    ThrowIfNavigating();

			    m_taskDialogConfig.pszContent = value;
			    SetDialogElementText(TaskDialogElements.Content, value);
		    }
	    }

	    /// <summary>
	    /// Whether this is set decides the callback-timer flag at preparation, so it cannot be
	    /// changed while bound.
	    /// </summary>
	    public TaskDialogTimerCallbackProc TimerCallback
	    {
		    get => m_timerCallback;
		    set
		    {
			    if (m_timerCallback == value)
				    return;

			    ThrowIfBound();

			    m_timerCallback = value;
		    }
	    }

	    public TaskDialogVerificationCheckBox Verification
	    {
		    get => m_verificationCheckBox;
		    set
		    {
			    if (m_verificationCheckBox == value)
				    return;

			    ThrowIfBound();

			    m_verificationCheckBox = value;
		    }
	    }

	    #endregion

	    #region Internal functions

	    /// <summary>
	    /// Yields the attached controls in a fixed order: buttons, expander, footnote, icon,
	    /// progress bar, radio buttons, verification. Absent single controls are skipped. Used to
	    /// bind, unbind and initialise them together.
	    /// </summary>
	    private IEnumerable<TaskDialogControl> Controls
	    {
		    get
		    {
			    foreach (TaskDialogButton button in Buttons)
				    yield return button;

				if (Expander != null)
					yield return Expander;

				if (Footnote != null)
					yield return Footnote;

				if (Icon != null)
					yield return Icon;

				if (ProgressBar != null)
					yield return ProgressBar;

				foreach (TaskDialogRadioButton button in RadioButtons)
					yield return button;

				if (Verification != null)
					yield return Verification;
			}
		}

		/// <summary>
		/// Forwarding propertyName keeps the public property's name in the error rather than this
		/// helper's.
		/// </summary>
		private void SetFlagStateWithChecks(TaskDialogFlags flag, bool newState, [CallerMemberName] string propertyName = "<unknown>")
		{
			bool currentState = m_taskDialogConfig.GetFlagState(flag);

			if (currentState == newState)
				return;

			ThrowIfBound(propertyName);

			m_taskDialogConfig.SetFlagState(flag, newState);
		}

	    #endregion

	    #region Utility classes

	    /// <summary>
	    /// Ties the native parts of the config to one native call. The constructor fills them from
	    /// the page, and Dispose frees the button arrays and zeroes their pointers and counts so
	    /// the config can be prepared again. A config whose button pointer is still non-zero is
	    /// refused as already prepared.
	    /// </summary>
	    private class TaskDialogConfigPreparer : IDisposable
	    {
		    private readonly TaskDialogPage m_page;
		    private readonly TaskDialogConfig m_config;

		    private bool m_disposed;

		    public TaskDialogConfigPreparer(TaskDialogPage page, TaskDialogConfig config)
		    {
			    page.AgainstNull(nameof(page));
			    config.AgainstNull(nameof(config));

			    if (config.pButtons != IntPtr.Zero)
				    throw new InvalidOperationException("Attempt to prepare an already-prepared TaskDialogConfig.");

			    m_page = page;
			    m_config = config;

			    PrepareConfig();
		    }

		    public void Dispose()
		    {
			    Dispose(true);
				GC.SuppressFinalize(this);
		    }

		    /// <summary>
		    /// Only explicit disposal frees the arrays, and the flag makes repeated Dispose calls
		    /// do nothing.
		    /// </summary>
		    protected virtual void Dispose(bool disposing)
		    {
			    if (m_disposed) return;

			    if (disposing) 
					UnprepareConfig();
				    
			    m_disposed = true;
		    }

		    #region Config preparation

		    private void UpdateButtonsInConfig()
		    {
			    // If commandlink buttons then all buttons must be "commandlink" buttons
				bool useCommandLinks = m_page.Buttons.Count(b => b is TaskDialogCommandLinkButton) != 0;

				// If any command-link button is present, every button must be one, so a mix is
				// rejected before anything is allocated.
				if (useCommandLinks)
				{
					if (m_page.Buttons.Count(b => !(b is TaskDialogCommandLinkButton)) != 0)
						throw new InvalidOperationException("A mix of TaskDialogButton and " +
															"TaskDialogCommandLinkButton instances is not permitted.");
				}

				m_config.SetFlagState(TaskDialogFlags.UseCommandLinks, useCommandLinks);
				(m_config.cButtons, m_config.pButtons) = PrepareButtonsForConfigStruct(m_page.Buttons);
				(m_config.cRadioButtons, m_config.pRadioButtons) = PrepareButtonsForConfigStruct(m_page.RadioButtons);
				// Reads the Id assigned by the preparation just above, so it must stay after it. A
				// null DefaultButton, or one not in Buttons, gives 0.
				m_config.nDefaultButton = m_page.Buttons.Contains(m_page.DefaultButton) ? m_page.DefaultButton.Id : 0;
				// The first checked radio becomes the default, or 0 when none is checked.
				m_config.nDefaultRadioButton = m_page.RadioButtons.FirstOrDefault(rb => rb.Checked)?.Id ?? 0;
			}

		    private void UpdateExpanderInConfig()
		    {
			    // With no expander all three strings become null and both expander flags are
			    // cleared.
			    m_config.pszExpandedInformation = m_page.Expander?.Text;
			    m_config.pszExpandedControlText = m_page.Expander?.ExpandedButtonText;
			    m_config.pszCollapsedControlText = m_page.Expander?.CollapsedButtonText;
			    m_config.SetFlagState(TaskDialogFlags.ExpandedByDefault, 
									    m_page.Expander?.Expanded ?? false);

			    m_config.SetFlagState(TaskDialogFlags.ExpandFooterArea, 
									    m_page.Expander?.Position == TaskDialogExpanderPosition.AfterFootnote);
		    }

		    private void UpdateFootnoteInConfig()
		    {
			    m_config.pszFooter = m_page.Footnote?.Text;
			    m_config.footerIcon = m_page.Footnote?.Icon?.IconHandle ?? IntPtr.Zero;
			}

		    private void UpdateProgressBarInConfig()
		    {
			    // Either set or clear the normal/error/paused-seeming flag in the
			    // dialog's config, as appropriate
			    m_config.SetFlagState(TaskDialogFlags.ShowProgressBar, 
									    m_page.ProgressBar?.State.In(TaskDialogProgressBarState.Normal, 
																		TaskDialogProgressBarState.Error, 
																		TaskDialogProgressBarState.Paused) 
																		?? false);

			    // Either set or clear the marqueed-seeming flag in the dialog's config,
			    // as appropriate
			    m_config.SetFlagState(TaskDialogFlags.ShowMarqueeProgressBar, 
									    m_page.ProgressBar?.State.In(TaskDialogProgressBarState.Marquee, 
																		TaskDialogProgressBarState.MarqueePaused) 
																		?? false);
		    }

		    private void UpdateVerificationInConfig()
		    {
			    m_config.pszVerificationText = m_page.Verification?.Text;
			    m_config.SetFlagState(TaskDialogFlags.VerificationFlagChecked, m_page.Verification?.Checked ?? false);
		    }

		    private void PrepareConfig()
		    {
			    // Owner-relative positioning is used only for CenterOwner; otherwise the flag is
			    // cleared.
			    m_config.SetFlagState(TaskDialogFlags.PositionRelativeToWindow,
									    m_page.BoundDialog.StartupLocation == TaskDialogStartupLocation.CenterOwner);
			    m_config.hwndParent = m_page.BoundDialog.OwnerHandle;
			    m_config.SetFlagState(TaskDialogFlags.CallbackTimer, m_page.TimerCallback != null);
			    // The handle-based icon flags are on only when the main icon or the footnote icon
			    // asks for a handle.
			    m_config.SetFlagState(TaskDialogFlags.UseHiconMain, m_page.Icon?.UseHIcon ?? false);
			    m_config.SetFlagState(TaskDialogFlags.UseHiconFooter, m_page.Footnote?.Icon?.UseHIcon == true);
				UpdateButtonsInConfig();
			    UpdateExpanderInConfig();
			    UpdateFootnoteInConfig();
			    UpdateProgressBarInConfig();
			    UpdateVerificationInConfig();
		    }

		    private void UnprepareConfig()
		    {
			    // Zeroing the pointers lets the next preparer's already-prepared guard pass.
			    if (m_config.pButtons != IntPtr.Zero)
			    {
				    m_config.cButtons = 0;
				    Marshal.FreeHGlobal(m_config.pButtons);
				    m_config.pButtons = IntPtr.Zero;
			    }

			    if (m_config.pRadioButtons != IntPtr.Zero)
			    {
				    m_config.cRadioButtons = 0;
				    Marshal.FreeHGlobal(m_config.pRadioButtons);
				    m_config.pRadioButtons = IntPtr.Zero;
			    }
		    }

		    #endregion

		    #region Unsafe methods

		    /// <summary>
		    /// Prepares a list of <see cref="TaskDialogButtonBase"/>-derived objects that can be passed
		    /// to the native <see cref="CommCtrl.TaskDialogIndirect"/> function's <see cref="TaskDialogConfig"/> structure.
		    /// </summary>
		    internal static unsafe (uint count, IntPtr buttonsPtr) PrepareButtonsForConfigStruct(IEnumerable<TaskDialogButtonBase> buttons)
		    {
			    // Get size of native button structure
			    int structSize = Marshal.SizeOf(typeof(TaskDialogButtonStructure));
			    
				// Allocate required size
				IntPtr buttonsPtr = Marshal.AllocHGlobal(structSize * buttons.Count());

			    // IDs start at ButtonIDFirstCustom and follow position in the whole sequence, but
			    // only visible normal buttons and all radio buttons are written, packed into
			    // consecutive slots. For example, visible A, hidden B and visible C get IDs F, F+1
			    // and F+2; A and C go to slots 0 and 1, and the count is 2. Space is allocated for
			    // every button, and UnprepareConfig frees the block.
			    int idCounter = 0;
			    uint actualCount = 0;

			    foreach (TaskDialogButtonBase button in buttons)
			    {
				    var buttonStructure = new TaskDialogButtonStructure
				    {
					    nButtonID = idCounter++ + TaskDialogButtonStructure.ButtonIDFirstCustom,
					    pszButtonText = button.DisplayText,
				    };

				    // Checking button visibility means that any buttons that are not displayed
				    // cannot accept user input
				    if ((button is TaskDialogButton normalButton && normalButton.Visible) || 
						button is TaskDialogRadioButton)
				    {
						// Make sure radio buttons or normal buttons visible in task dialog have non-empty labels
					    if (string.IsNullOrEmpty(button.DisplayText))
						    throw new InvalidOperationException("A button to be displayed on this " +
								"TaskDialog has an invalid label.");

					    // actualCount advances only for entries actually written, which keeps the
					    // array contiguous.
					    Marshal.StructureToPtr(buttonStructure, buttonsPtr + structSize*(int)actualCount++, false);
				    }

				    // Save the auto-assigned button ID back to the button object
				    button.Id = buttonStructure.nButtonID;
			    }

			    return ((uint) actualCount, buttonsPtr);
		    }

		    #endregion
	    }

	    #endregion
    }
}
