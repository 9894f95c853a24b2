using MELMELIA.DotNetPorts.Win32;
using MELMELIA.Win32;

namespace MELMELIA.DotNetPorts
{
    /// <summary>
    /// Footer text and icon. Both can change while bound, but only if the text was non-empty when
    /// bound.
    /// </summary>
    public class TaskDialogFootnote : TaskDialogControl
    {
        private bool m_initialStateWasInvalid;
        private TaskDialogIcon? m_icon;
        private string? m_text;

        /// <summary>
        ///     Creates an instance of <see cref="TaskDialogFootnote" /> with no text or icon.
        /// </summary>
        public TaskDialogFootnote()
            : this(null!) { }

        /// <summary>
        ///   Creates an instance of <see cref="TaskDialogFootnote" /> with a footnote and no icon.
        /// </summary>
        /// <param name="text">The footnote text.</param>
        public TaskDialogFootnote(string? text) {
            Text = text;
        }

        /// <summary>
        ///     Gets or sets the footnote icon.
        /// </summary>
        public TaskDialogIcon? Icon {
            get => m_icon;
            set {
                // Compares by reference. A null icon sends a zero handle.
                if (m_icon != value) {
                    ThrowIfNavigating();
                    ThrowIfBoundAndInitialStateWasInvalid();
                    m_icon = value;

                    var msg = WindowsMessage.TdmUpdateIcon;
                    nint wParam = (nint)1;
                    nint lParam = m_icon?.IconHandle ?? default;

                    UpdateDialogState(msg, wParam, lParam);
                }
            }
        }

        /// <summary>
        ///     Gets or sets the footnote text.
        /// </summary>
        public string? Text {
            get => m_text;
            set {
                if (m_text != value) {
                    ThrowIfNavigating();
                    ThrowIfBoundAndInitialStateWasInvalid();
                    m_text = value;
                    SetDialogElementText(TaskDialogElements.Footer, m_text);
                }
            }
        }

        protected override bool InitialStateWasInvalid => m_initialStateWasInvalid;

        public override string? ToString() => Text;

        /// <summary>
        /// Lets a string be used wherever a TaskDialogFootnote is expected.
        /// </summary>
        public static implicit operator TaskDialogFootnote(string footnoteText) => new(footnoteText);

        /// <summary>
        /// The same bind-time rule as the expander: a footnote bound with null or empty text
        /// rejects both Text and Icon changes.
        /// </summary>
        internal override void Bind(TaskDialogPage? page) {
            m_initialStateWasInvalid = string.IsNullOrEmpty(Text);
            base.Bind(page);
        }
    }
}
