using System;
using System.Runtime.InteropServices;

namespace MELMELIA.DotNetPorts
{
    /// <summary>Where a task dialog first appears.</summary>
    public enum TaskDialogStartupLocation
    {
        CenterScreen,
        CenterOwner,
    }

    /// <summary>Where the expander's text is shown: below the content text, or in the footer area.</summary>
    public enum TaskDialogExpanderPosition
    {
        AfterText,
        AfterFootnote,
    }

    /// <summary>How a page's progress bar is shown; None shows no bar.</summary>
    public enum TaskDialogProgressBarState
    {
        None,
        Normal,
        Paused,
        Error,
        Marquee,
        MarqueePaused,
    }

    /// <summary>Called on each timer tick of a page with a timer callback, with the milliseconds since the dialog was created or the count was last reset; a non-zero result resets the count.</summary>
    public delegate int TaskDialogTimerCallbackProc(TaskDialogPage page, int elapsedMilliseconds);

    /// <summary>A progress bar on a task dialog page; its state is fixed once bound.</summary>
    public class TaskDialogProgressBar : TaskDialogControl
    {
        private TaskDialogProgressBarState m_state;

        public TaskDialogProgressBar(TaskDialogProgressBarState state = TaskDialogProgressBarState.Normal)
        {
            m_state = state;
        }

        public TaskDialogProgressBarState State {
            get => m_state;
            set {
                if (m_state != value) {
                    ThrowIfBound();
                    m_state = value;
                }
            }
        }
    }

    /// <summary>A radio button on a task dialog page; the user's choice is reported through <see cref="Checked"/>.</summary>
    public class TaskDialogRadioButton : TaskDialogButtonBase
    {
        private bool m_checked;

        public TaskDialogRadioButton()
            : this(null) { }

        public TaskDialogRadioButton(string? text)
            : base(text) { }

        /// <summary>Whether the button is chosen; only the first checked button is selected when the dialog opens.</summary>
        public bool Checked {
            get => m_checked;
            set {
                if (m_checked != value) {
                    ThrowIfBound();
                    m_checked = value;
                }
            }
        }

        public event EventHandler? CheckedChanged;

        /// <summary>Records the state the user chose in the dialog.</summary>
        internal void InternalUpdateCheckedState(bool newCheckedState) {
            if (m_checked != newCheckedState) {
                m_checked = newCheckedState;
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public override string ToString() => Text ?? string.Empty;
    }

    /// <summary>The radio buttons of a task dialog page.</summary>
    public class TaskDialogRadioButtonCollection : TaskDialogButtonCollectionBase<TaskDialogRadioButton>
    {
    }

    /// <summary>The check box at the bottom of a task dialog page (e.g. "Do not show this again").</summary>
    public class TaskDialogVerificationCheckBox : TaskDialogControl
    {
        private string? m_text;
        private bool m_checked;

        public TaskDialogVerificationCheckBox()
            : this(null) { }

        public TaskDialogVerificationCheckBox(string? text, bool isChecked = false) {
            m_text = text;
            m_checked = isChecked;
        }

        public string? Text {
            get => m_text;
            set {
                if (m_text != value) {
                    ThrowIfBound();
                    m_text = value;
                }
            }
        }

        public bool Checked {
            get => m_checked;
            set {
                if (m_checked != value) {
                    ThrowIfBound();
                    m_checked = value;
                }
            }
        }

        public event EventHandler? CheckedChanged;

        /// <summary>Records the state the user set in the dialog.</summary>
        internal void InternalUpdateCheckedState(bool newCheckedState) {
            if (m_checked != newCheckedState) {
                m_checked = newCheckedState;
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public override string? ToString() => Text;
    }
}

namespace MELMELIA.DotNetPorts.Win32
{
    /// <summary>TDF_* flags of TASKDIALOGCONFIG.</summary>
    [Flags]
    public enum TaskDialogFlags : uint
    {
        None = 0,
        EnableHyperlinks = 0x0001,
        UseHiconMain = 0x0002,
        UseHiconFooter = 0x0004,
        AllowDialogCancellation = 0x0008,
        UseCommandLinks = 0x0010,
        UseCommandLinksNoIcon = 0x0020,
        ExpandFooterArea = 0x0040,
        ExpandedByDefault = 0x0080,
        VerificationFlagChecked = 0x0100,
        ShowProgressBar = 0x0200,
        ShowMarqueeProgressBar = 0x0400,
        CallbackTimer = 0x0800,
        PositionRelativeToWindow = 0x1000,
        RtlLayout = 0x2000,
        NoDefaultRadioButton = 0x4000,
        CanBeMinimised = 0x8000,
        SizeToContent = 0x01000000,
    }

    /// <summary>TDN_* notifications sent to the task dialog callback.</summary>
    public enum TaskDialogNotificationMessage : uint
    {
        Created = 0,
        Navigated = 1,
        ButtonClicked = 2,
        HyperlinkClicked = 3,
        Timer = 4,
        Destroyed = 5,
        RadioButtonClicked = 6,
        DialogConstructed = 7,
        VerificationClicked = 8,
        Help = 9,
        ExpandoButtonClicked = 10,
    }

    /// <summary>TDE_* elements whose text TDM_SET_ELEMENT_TEXT changes.</summary>
    public enum TaskDialogElements
    {
        Content = 0,
        ExpandedInformation = 1,
        Footer = 2,
        MainInstruction = 3,
    }

    public delegate int TaskDialogCallbackProc(IntPtr hwnd, TaskDialogNotificationMessage msg, IntPtr wParam, IntPtr lParam, IntPtr refData);

    /// <summary>TASKDIALOG_BUTTON.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TaskDialogButtonStructure
    {
        /// <summary>IDCANCEL: reported when the dialog is cancelled (Esc, Alt+F4, the close box).</summary>
        public const int ButtonIDCancel = 2;

        /// <summary>The first ID given to the page's own buttons, above all the standard dialog IDs.</summary>
        public const int ButtonIDFirstCustom = 100;

        public int nButtonID;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string pszButtonText;
    }

    /// <summary>TASKDIALOGCONFIG, kept as a class so the page can fill it in place.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public class TaskDialogConfig
    {
        public uint cbSize = (uint)Marshal.SizeOf(typeof(TaskDialogConfig));
        public IntPtr hwndParent;
        public IntPtr hInstance;
        public TaskDialogFlags dwFlags;
        public uint dwCommonButtons;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pszWindowTitle;
        public IntPtr mainIcon;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pszMainInstruction;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pszContent;
        public uint cButtons;
        public IntPtr pButtons;
        public int nDefaultButton;
        public uint cRadioButtons;
        public IntPtr pRadioButtons;
        public int nDefaultRadioButton;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pszVerificationText;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pszExpandedInformation;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pszExpandedControlText;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pszCollapsedControlText;
        public IntPtr footerIcon;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pszFooter;
        public TaskDialogCallbackProc pfCallbackProc;
        public IntPtr lpCallbackData;
        public uint cxWidth;

        public bool GetFlagState(TaskDialogFlags flag) => (dwFlags & flag) == flag;

        public void SetFlagState(TaskDialogFlags flag, bool state)
        {
            if (state)
                dwFlags |= flag;
            else
                dwFlags &= ~flag;
        }
    }

    /// <summary>comctl32 (version 6) functions.</summary>
    public static class CommCtrl
    {
        [DllImport("comctl32.dll", CharSet = CharSet.Unicode)]
        public static extern int TaskDialogIndirect([In] TaskDialogConfig config, out int button, out int radioButton, out bool verificationFlagChecked);
    }
}
