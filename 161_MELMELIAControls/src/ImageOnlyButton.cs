using System.ComponentModel;
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Draws no text. Text is shadowed by a getter-only property that returns TestText.
    /// </summary>
    public class ImageOnlyButton : TransparentImageButton
    {
        private string m_text = "";

        /// <summary>
        ///     Text to describe the button's function to be used in UA tests. Not drawn.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [Category("CatAppearance")]
        [Description("Text to describe the button's function to be used in UA tests. Not drawn.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public string TestText
        {
            get { return m_text; }
            set { m_text = value; }
        }

        /// <summary>
        ///     Overriden text base property, not serialised and obsolete, will be always blank. Set
        ///     TestText to give the button some text for UA tests.
        /// </summary>
        [Description("Set TestText property instead!")]
        public new string Text
        {
            // Only a reference typed as ImageOnlyButton sees this value. Through a base-type
            // reference, Text reads base.Text.
            get { return m_text; }
        }

        public ImageOnlyButton() : base()
        {
            // m_text is "" here, so the base Text starts empty.
            base.Text = m_text;
        }
    }
}
