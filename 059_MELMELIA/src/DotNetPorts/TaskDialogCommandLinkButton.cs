/*
 * A button with optional secondary text. DisplayText joins Text and DescriptionText with a
 * newline, and the description, like Text, cannot change while bound.
 */
namespace MELMELIA.DotNetPorts
{
    public class TaskDialogCommandLinkButton : TaskDialogButton
    {
        private string? m_descriptionText;

        public TaskDialogCommandLinkButton()
            : this(null!) { }

        public TaskDialogCommandLinkButton(string? text, string? descriptionText = null, bool enabled = true, bool allowCloseDialog = true)
            : base(text, enabled, allowCloseDialog) {
            DescriptionText = descriptionText;
        }

        /// <summary>
        ///     Gets or sets the secondary text that is displayed on the command link button.
        /// </summary>
        public string? DescriptionText {
            get => m_descriptionText;
            set {
                if (m_descriptionText != value) {
                    ThrowIfBound();
                    m_descriptionText = value;
                }
            }
        }

        /// <summary>
        /// For example, Text "Save" with description "Keep changes" gives "Save\nKeep changes". A
        /// null description gives just Text.
        /// </summary>
        internal override string? DisplayText => DescriptionText is null ? Text : Text + "\n" + DescriptionText;

        /// <summary>
        /// Because DisplayText feeds Equals, two buttons differing only in description are unequal.
        /// </summary>
        public override string ToString() => DisplayText!;
    }
}
