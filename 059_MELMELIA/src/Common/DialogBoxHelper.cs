/*
 * Routes each dialog the program asks for (message boxes, task dialogs, file and colour dialogs,
 * and bare displayer delegates) through one switch that either displays it or answers it from an
 * IDialogResultProvider. A flags set of suppressed PopupWindowType values decides the path on each
 * call. EnableOverride installs a provider together with its suppression set, and DisableOverride
 * clears both. A suppressed call takes a result queued in the provider, falls back to an automatic
 * result where one is given, or throws UnexpectedDialogBoxException. Message boxes and task
 * dialogs go through a private adapter layer, and while one is really on screen it is recorded in
 * a locked static list that IsTaskDialogDisplayed queries.
 */
namespace MELMELIA.Common
{
    using Collections;
    using DotNetPorts;
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows.Forms;
    using Test.Ui;
    using Task = System.Threading.Tasks.Task;

    [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "Catch all")]
    public static class DialogBoxHelper
    {
        /// <summary>
        /// Backing store for TestProvider; the setter and the static constructor keep it non-null,
        /// so the suppressed paths call it without a null check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        static IDialogResultProvider m_testProvider = null;
        /// <summary>
        /// Bit set of PopupWindowType values that are answered by the provider instead of
        /// displayed; it starts at zero, so nothing is suppressed until it is set.
        /// </summary>
        private static PopupWindowType m_suppressPopupWindows;

        private static IDialogResultProvider TestProvider
        {
            get => m_testProvider;
            // Assigning null installs a DefaultDialogResultProvider; the static constructor and
            // DisableOverride rely on this to reset to the default.
            set => m_testProvider = value ?? new DefaultDialogResultProvider();
        }

        static DialogBoxHelper()
        {
            TestProvider = null;
        }

        /// <summary>
        /// True when any bit of windowType is in the suppression set; e.g. with MessageBox and
        /// FileDialog suppressed, IsSuppressed(FileDialog) is true.
        /// </summary>
        public static bool IsSuppressed(PopupWindowType windowType)
        {
            return (m_suppressPopupWindows & windowType) != 0;
        }

        /// <summary>
        /// Replaces the whole suppression set rather than adding to it, and returns the old set so
        /// the caller can restore it afterwards.
        /// </summary>
        public static PopupWindowType SetSuppression(PopupWindowType windowTypesToSuppress)
        {
            PopupWindowType oldValue = m_suppressPopupWindows;
            m_suppressPopupWindows = windowTypesToSuppress;
            return oldValue;
        }

        public static PopupWindowType GetSuppression()
        {
            return m_suppressPopupWindows;
        }

        /// <summary>
        /// The provider's own Suppress flags become the suppression set, so the provider decides
        /// which dialog kinds it answers.
        /// </summary>
        public static void EnableOverride(IDialogResultProvider provider)
        {
            m_suppressPopupWindows = provider.Suppress;
            TestProvider = provider;
        }

        /// <summary>
        /// Only the currently installed provider can turn the override off; a call with any other
        /// provider is ignored and leaves the provider and the suppression set unchanged.
        /// </summary>
        public static void DisableOverride(IDialogResultProvider provider)
        {
            if (TestProvider == provider)
            {
                m_suppressPopupWindows = PopupWindowType.None;
                TestProvider = null;
            }
        }

        /// <summary>
        /// When suppressed, defaultResult stands unless the provider supplies a value. The
        /// provider's return value is ignored, so an empty queue never throws here, unlike the
        /// overload without a default.
        /// </summary>
        public static DialogResult Show(Func<DialogResult> displayer, DialogResult defaultResult,
            PopupWindowType dialogType = PopupWindowType.MessageBox)
        {
            var result = defaultResult;
            if (IsSuppressed(dialogType))
            {
                TestProvider.GetDialogResult(ref result);
            }
            else
            {
                result = displayer();
            }
            return result;
        }

        /// <summary>
        /// A suppressed call must be answered by the provider, otherwise
        /// UnexpectedDialogBoxException is thrown; OK is the starting value the provider receives
        /// by ref.
        /// </summary>
        public static DialogResult Show(Func<DialogResult> displayer, PopupWindowType dialogType = PopupWindowType.MessageBox)
        {
            var result = DialogResult.OK;
            if (IsSuppressed(dialogType))
            {
                if (!TestProvider.GetDialogResult(ref result))
                    throw new UnexpectedDialogBoxException();
                return result;
            }
            result = displayer();
            return result;
        }

        /// <summary>
        /// Passes every optional argument explicitly, using the long overload's default values: an
        /// OK button, no icon, the first button as default, and no automatic or required result.
        /// </summary>
        public static DialogResult ShowMessageBox(IWin32Window owner, string text, string caption)
        {
            return ShowMessageBox(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, DialogResult.None, DialogResult.None);
        }

        /// <summary>
        /// automaticResult is returned when the box is suppressed and nothing is queued.
        /// requiredResult, when not None, is the only queued answer accepted. Both matter only on
        /// the suppressed path.
        /// </summary>
        public static DialogResult ShowMessageBox(IWin32Window owner, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, DialogResult automaticResult = DialogResult.None, DialogResult requiredResult = DialogResult.None)
        {
            return Show(new MessageBoxAdapter(owner, text, caption, buttons, icon, defaultButton, automaticResult, requiredResult));
        }

        /// <summary>
        /// Task dialogs count as MessageBox for suppression. automaticResult and requiredResult
        /// work as in ShowMessageBox, with null meaning none.
        /// </summary>
        public static TaskDialogButton ShowTaskDialog(IWin32Window owner, TaskDialogPage initialPage, TaskDialogStartupLocation startupLocation = TaskDialogStartupLocation.CenterOwner, TaskDialogButton automaticResult = null, TaskDialogButton requiredResult = null)
        {
            return Show(new TaskDialogAdapter(owner, initialPage, startupLocation, automaticResult, requiredResult));
        }

        /// <summary>
        /// When suppressed, starts from AutomaticResult and lets the provider replace it from its
        /// queue. When not suppressed, the adapter shows the real dialog.
        /// </summary>
        private static T Show<T>(IDialogAdapter<T> dialogAdapter)
        {
            if (IsSuppressed(dialogAdapter.WindowType))
            {
                T result = dialogAdapter.AutomaticResult;
                if (dialogAdapter.GetQueuedResult(TestProvider, ref result))
                {
                    // A default(T) RequiredResult (DialogResult.None or a null button) means no
                    // requirement, so any queued answer is accepted.
                    if (Equals(dialogAdapter.RequiredResult, default(T)) || Equals(dialogAdapter.RequiredResult, result))
                    {
                        return result;
                    }
                }
                else if (!Equals(result, default(T)))
                {
                    // Nothing is queued: a non-default automatic result answers the dialog, e.g.
                    // an automatic Yes returns Yes.
                    return result;
                }

                // Reached when nothing is queued and there is no automatic result, or when the
                // queued answer differs from RequiredResult, e.g. Yes is required but No is
                // queued.
                throw new UnexpectedDialogBoxException("Unexpected dialog box with title \"" + dialogAdapter.Caption +
                    "\" and text \"" + dialogAdapter.Text + "\".");
            }

            // The using block keeps the dialog in the displayed list for exactly as long as the
            // modal Show call blocks, and removes it even if Show throws.
            using (new DisplayedDialog(dialogAdapter.GetType(), dialogAdapter.Caption, dialogAdapter.Text))
            {
                return dialogAdapter.Show();
            }
        }

        /// <summary>
        /// Delegates that return nothing are treated as message boxes. When suppressed, the
        /// provider must have an answer and it must be OK, so a queued Cancel or an empty queue
        /// throws.
        /// </summary>
        public static void Show(Action displayer)
        {
            if (IsSuppressed(PopupWindowType.MessageBox))
            {
                DialogResult result = DialogResult.OK;
                if (TestProvider.GetDialogResult(ref result) && result == DialogResult.OK)
                {
                    return;
                }

                throw new UnexpectedDialogBoxException();
            }
            displayer();
        }

        /// <summary>
        /// Uses the active form as owner, as found by FindOwner.
        /// </summary>
        public static DialogResult Show(IFileDialog dialog)
        {
            return Show(FindOwner(), dialog);
        }

        /// <summary>
        /// A suppressed file dialog is handed to the provider along with a Cancel starting result.
        /// A provider with no answer causes an exception whose text includes the dialog.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, IFileDialog dialog)
        {
            var result = DialogResult.Cancel;
            if (IsSuppressed(PopupWindowType.FileDialog))
            {
                if (!TestProvider.GetFileDialogResult(dialog, ref result))
                    throw new UnexpectedDialogBoxException(string.Format("Unexpected file dialog box: {0}", dialog));
                return result;
            }
            result = dialog.ShowDialog(owner);
            return result;
        }
        public static DialogResult Show(ColorDialog dialog)
        {
            return Show(FindOwner(), dialog);
        }

        /// <summary>
        /// Same pattern as the file dialog overload, keyed on ColourDialog suppression and on the
        /// provider's colour-dialog answer.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, ColorDialog dialog)
        {
            var result = DialogResult.Cancel;
            if (IsSuppressed(PopupWindowType.ColourDialog))
            {
                if (!TestProvider.GetColourDialogResult(dialog, ref result))
                    throw new UnexpectedDialogBoxException(string.Format("Unexpected colour dialog box: {0}", dialog));
                return result;
            }
            result = dialog.ShowDialog(owner);
            return result;
        }

        /// <summary>
        /// Form.ActiveForm is null when no form of this application is active, so the caller may
        /// receive a null owner.
        /// </summary>
        public static IWin32Window FindOwner() => Form.ActiveForm;
        
        /// <summary>
        /// Sees only task dialogs that are really on screen through ShowTaskDialog, because
        /// suppressed ones are never registered. The matcher receives each dialog's caption and
        /// text.
        /// </summary>
        public static bool IsTaskDialogDisplayed(DialogMatcher dialogMatcher)
        {
            return DisplayedDialog.IsDisplayedDialog(typeof(TaskDialogAdapter), dialogMatcher);
        }

        /// <summary>
        /// Predicate over a displayed dialog's caption and text.
        /// </summary>
        public delegate bool DialogMatcher(string caption, string text);

        /// <summary>
        /// Registration token for a dialog on screen: constructing it adds it to a static list, and
        /// disposing it removes it.
        /// </summary>
        private class DisplayedDialog : IDisposable
        {
            private bool m_disposedValue;
            private Type AdapterType { get; }
            private string Caption { get; }
            private string Text { get; }

            /// <summary>
            /// Static and shared by all instances; every read and write locks the list itself.
            /// </summary>
            private static System.Collections.Generic.List<DisplayedDialog> m_displayedDialogs = new System.Collections.Generic.List<DisplayedDialog>();

            public DisplayedDialog(Type adapterType, string caption, string text)
            {
                AdapterType = adapterType;
                Caption = caption;
                Text = text;
                lock (m_displayedDialogs)
                    m_displayedDialogs.Add(this);
            }

            public void Dispose()
            {
                Dispose(true);
            }

            /// <summary>
            /// A null adapterType or a null matcher matches everything, so calling with neither
            /// asks whether any dialog is displayed at all.
            /// </summary>
            public static bool IsDisplayedDialog(Type adapterType = null, DialogMatcher dialogMatcher = null)
            {
                lock (m_displayedDialogs)
                    return m_displayedDialogs.Any(d => IsMatchingType(d.AdapterType, adapterType)
                         && (dialogMatcher?.Invoke(d.Caption, d.Text) ?? true));
            }

            private static bool IsMatchingType(Type actualType, Type requiredType)
            {
                if (requiredType == null)
                    return true;
                return requiredType.Equals(actualType);
            }

            /// <summary>
            /// m_disposedValue makes repeated Dispose calls do nothing; the entry is removed from
            /// the list only on the disposing path.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (!m_disposedValue)
                {
                    if (disposing)
                    {
                        lock (m_displayedDialogs)
                            m_displayedDialogs.Remove(this);
                    }
                    m_disposedValue = true;
                }
            }
        }

        /// <summary>
        /// Common shape of the message box and task dialog adapters, so the generic Show can handle
        /// suppression, automatic and required results, and display for both.
        /// </summary>
        private interface IDialogAdapter<T>
        {
            PopupWindowType WindowType { get; }
            string Caption { get; }
            string Text { get; }
            T AutomaticResult { get; }
            T RequiredResult { get; }
            T Show();
            /// <summary>
            /// Asks the provider for a queued answer in the adapter's own result type, and returns
            /// whether the provider supplied one.
            /// </summary>
            bool GetQueuedResult(IDialogResultProvider testProvider, ref T result);
        }

        private abstract class DialogAdapterBase<T> : IDialogAdapter<T>
        {
            public string Caption { get; }
            public string Text { get; }
            public T AutomaticResult { get; }
            public T RequiredResult { get; }

            public abstract PopupWindowType WindowType { get; }

            /// <summary>
            /// Parameter order is text and then caption; subclasses must pass them in that order.
            /// </summary>
            protected DialogAdapterBase(string text, string caption, T automaticResult, T requiredResult)
            {
                Caption = caption;
                Text = text;
                AutomaticResult = automaticResult;
                RequiredResult = requiredResult;
            }

            public abstract T Show();

            public abstract bool GetQueuedResult(IDialogResultProvider testProvider, ref T result);
        }

        /// <summary>
        /// Wraps MessageBox.Show; its queued answers are plain DialogResult values taken from the
        /// provider.
        /// </summary>
        private class MessageBoxAdapter : DialogAdapterBase<DialogResult>
        {
            private readonly IWin32Window m_owner;
            private readonly MessageBoxButtons m_buttons;
            private readonly MessageBoxIcon m_icon;
            private readonly MessageBoxDefaultButton m_defaultButton;

            public override PopupWindowType WindowType => PopupWindowType.MessageBox;

            public MessageBoxAdapter(IWin32Window owner, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1, DialogResult automaticResult = DialogResult.None, DialogResult requiredResult = DialogResult.None) : base(text, caption, automaticResult, requiredResult) {
                m_owner = owner;
                m_buttons = buttons;
                m_icon = icon;
                m_defaultButton = defaultButton;
            }
            public override DialogResult Show() => MessageBox.Show(m_owner, Text, Caption, m_buttons, m_icon, m_defaultButton);
            public override bool GetQueuedResult(IDialogResultProvider testProvider, ref DialogResult result) => testProvider.GetDialogResult(ref result);
        }

        private class TaskDialogAdapter : DialogAdapterBase<TaskDialogButton>
        {
            private readonly IWin32Window m_owner;
            private readonly TaskDialogPage m_initialPage;
            private readonly TaskDialogStartupLocation m_startupLocation;

            /// <summary>
            /// Reports MessageBox, so task dialogs are suppressed and answered together with
            /// message boxes.
            /// </summary>
            public override PopupWindowType WindowType => PopupWindowType.MessageBox;

            /// <summary>
            /// Caption and text are taken from the initial page, so exception messages and
            /// DisplayedDialog matching see the page's values.
            /// </summary>
            public TaskDialogAdapter(IWin32Window owner, TaskDialogPage initialPage, TaskDialogStartupLocation startupLocation, TaskDialogButton automaticResult = null, TaskDialogButton requiredResult = null)
                : base(initialPage.Text, initialPage.Caption, automaticResult, requiredResult)
            {
                m_owner = owner;
                m_initialPage = initialPage;
                m_startupLocation = startupLocation;
            }

            /// <summary>
            /// A null owner selects the IntPtr.Zero overload, which shows the dialog without an
            /// owner window.
            /// </summary>
            public override TaskDialogButton Show() => m_owner == null
                    ? TaskDialog.ShowDialog(System.IntPtr.Zero, m_initialPage, m_startupLocation)
                    : TaskDialog.ShowDialog(m_owner, m_initialPage, m_startupLocation);

            /// <summary>
            /// The provider works on button text: the automatic button's text (or null) goes in,
            /// and the returned string is matched against the page's buttons through
            /// DialogResultAdapter. Exactly one match replaces result. No match throws with the
            /// list of normalised button texts, and more than one match makes SingleOrDefault
            /// throw. If the provider returns false, result stays the automatic button.
            /// </summary>
            public override bool GetQueuedResult(IDialogResultProvider testProvider, ref TaskDialogButton result)
            {
                string resultString = result?.Text;
                bool rc = testProvider.GetDialogResult(ref resultString);
                if (rc)
                {
                    TaskDialogButton resultButton = m_initialPage.Buttons.SingleOrDefault(b => ((DialogResultAdapter)resultString).IsMatch(b.Text));
                    if (resultButton != null)
                    {
                        result = resultButton;
                    }
                    else
                    {
                        throw new System.InvalidOperationException(
                        "The queued button text \""
                        + resultString
                        + "\" does not match any available button.\r\nAvailable buttons: "
                        + m_initialPage.Buttons.Select(b => "\"" + DialogResultAdapter.NormaliseControlText(b.Text) + "\"").StringJoin(", "));
                    }
                }
                return rc;
            }
        }
    }
}
