/*
 * Rounded search box that raises OnSearchButtonClick with the current text when the glyph button
 * is clicked or Return is pressed. InitializeComponent attaches both handlers to the inner
 * SearchBoxControl and adds the single button that ResizeImage and SearchButton reach as
 * Buttons[0].
 */
using System.Drawing;

namespace Melnotro.Controls.Custom
{
    public partial class SearchEdit : BaseRoundedEdit
    {
        /// <summary>
        /// Receives the search box text as it is at the moment of the click or key press.
        /// </summary>
        public delegate void SearchButtonClickedEventHandler(string filter);

        public Color TextColor
        {
            get { return searchBox.Properties.Appearance.ForeColor; }
            set
            {
                searchBox.Properties.Appearance.ForeColor = value;
                // Repaints so that the new color, which also colors the empty prompt, shows at
                // once.
                Invalidate();
            }
        }

        public SearchEdit()
        {
            InitializeComponent();
            // Must come after InitializeComponent, because the button it resizes exists only after
            // that call.
            ResizeImage(DpiUtils.GetMultiplyScaleIndex(this));
        }

        /// <summary>
        /// Replaces the button image with a copy of AdvancedSearchImage at the size that
        /// DpiUtils.GetScaledSize derives from the scale factor.
        /// </summary>
        private void ResizeImage(double scaleIndex)
        {
            var editorButton = searchBox.Properties.Buttons[0];
            var image = Resources.AdvancedSearchImage;
            var newSize = DpiUtils.GetScaledSize(scaleIndex, image);
            var newImage = DpiUtils.ResizeImage(image, newSize);
            editorButton.Image = newImage;
        }

        public event SearchButtonClickedEventHandler OnSearchButtonClick;

        private void ButtonEditGenericSearchQuickAccess_Properties_ButtonClick(object sender,
            DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // somebody may handle the filtering, otherwise - nothing will happen
            OnSearchButtonClick?.Invoke(searchBox.Text);
        }

        private void ButtonEditGenericSearchQuickAccess_KeyDown(object sender,
            System.Windows.Forms.KeyEventArgs e)
        {
            // Only Return starts a search; the handler does not mark any key as handled.
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                // somebody may handle the filtering, otherwise - nothing will happen
                OnSearchButtonClick?.Invoke(searchBox.Text);
            }
        }

        protected override Color GetControlColor()
        {
            return searchBox.Properties.Appearance.BackColor;
        }

        public DevExpress.XtraEditors.Controls.EditorButton SearchButton
        {
            get { return searchBox.Properties.Buttons[0]; }
        }
    }
}
