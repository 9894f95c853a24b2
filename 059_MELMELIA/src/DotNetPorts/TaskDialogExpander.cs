using System;
using MELMELIA.DotNetPorts.Win32;
using MELMELIA.Win32;

namespace MELMELIA.DotNetPorts
{
    /// <summary>
    /// Expandable details area. Only Text can change after binding, and only if Text was non-empty
    /// when bound.
    /// </summary>
    public class TaskDialogExpander : TaskDialogControl
    {
        private bool m_initialStateWasInvalid;
        private bool m_expanded;
        private string? m_collapsedButtonText;
        private string? m_expandedButtonText;
        private TaskDialogExpanderPosition m_position;
        private string? m_text;

        public TaskDialogExpander()
            : this(null!) { }

        /// <summary>
        /// Values are assigned through the setters. None of them throws here because the object is
        /// not bound yet.
        /// </summary>
        public TaskDialogExpander(string? text) {
            CollapsedButtonText = null;
            Expanded = false;
            ExpandedButtonText = null;
            Position = TaskDialogExpanderPosition.AfterText;
            Text = text;
        }

        /// <summary>
        ///     Gets or sets the control text that is visible when the <see cref="Expanded" /> property is false.
        /// </summary>
        public string? CollapsedButtonText {
            get => m_collapsedButtonText;
            set {
                if (m_collapsedButtonText != value) {
                    ThrowIfBound();
                    m_collapsedButtonText = value;
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether the control is expanded and the <see cref="Text" /> is displayed.
        /// </summary>
        public bool Expanded {
            // Cannot be set while bound. Changes made by the user go through
            // InternalUpdateExpandedState instead.
            get => m_expanded;
            set {
                if (m_expanded != value) {
                    ThrowIfBound();
                    m_expanded = value;
                }
            }
        }

        public event EventHandler? ExpandedChanged;

        /// <summary>
        ///     Gets or sets the control text that is visible when the <see cref="Expanded" /> property is true.
        /// </summary>
        public string? ExpandedButtonText {
            get => m_expandedButtonText;
            set {
                if (m_expandedButtonText != value) {
                    ThrowIfBound();
                    m_expandedButtonText = value;
                }
            }
        }

        /// <summary>
        ///     Gets or sets indicating whether the control appears at the bottom of the dialog near the main instruction and the
        ///     content text as if it were part of the dialog, or at the bottom of the dialog box.
        /// </summary>
        public TaskDialogExpanderPosition Position {
            get => m_position;
            set {
                if (m_position != value) {
                    ThrowIfBound();
                    m_position = value;
                }
            }
        }

        /// <summary>
        ///     Gets or sets the text that is displayed by the control when the <see cref="Expanded" /> property is true.
        /// </summary>
        public string? Text {
            // Checks navigation first, then the bind-time rule, then sends the new text to the
            // dialog's expanded information element.
            get => m_text;
            set {
                if (m_text != value) {
                    ThrowIfNavigating();
                    ThrowIfBoundAndInitialStateWasInvalid();
                    m_text = value;
                    SetDialogElementText(TaskDialogElements.ExpandedInformation, m_text);
                }
            }
        }

        protected override bool InitialStateWasInvalid => m_initialStateWasInvalid;

        public override string? ToString() => Text;

        /// <summary>
        ///     Modify the Expanded property as a result of interacting with the dialog
        /// </summary>
        /// <param name="newExpandedState">The new state of the Expanded property</param>
        internal void InternalUpdateExpandedState(bool newExpandedState) {
            // Skips the guards. ExpandedChanged is raised only on an actual change.
            if (m_expanded != newExpandedState) {
                m_expanded = newExpandedState;
                ExpandedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Records before binding whether Text was null or empty. In that case later Text changes
        /// throw while bound.
        /// </summary>
        internal override void Bind(TaskDialogPage? page) {
            m_initialStateWasInvalid = string.IsNullOrEmpty(Text);
            base.Bind(page);
        }
    }
}
