/*
 * Base for buttons, holding the Text, which is fixed once bound, the Id the dialog uses to address
 * the button, and the DisplayText sent to the dialog.
 */
namespace MELMELIA.DotNetPorts
{
    public abstract class TaskDialogButtonBase : TaskDialogControl
    {
        private string? m_text;

        protected TaskDialogButtonBase(string? text) {
            Text = text!;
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

        /// <summary>
        /// By default this is Text. Subclasses can add more text.
        /// </summary>
        internal virtual string? DisplayText => Text;

        internal int Id { get; set; }
    }
}
