/*
 * A Button that, each time its window handle is created, makes ImageTransparentColour transparent
 * in its Image when that image is a Bitmap.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Extends System.Windows.Forms.Button to allow makeTransparent to be called on image
    /// </summary>
    public class TransparentImageButton : Button
    {
        [System.ComponentModel.Category("CatAppearance")]
        [System.ComponentModel.Description("Specifies the transparent colour on the item's image")]
        public Color ImageTransparentColour { get; set; }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);

            if (Image is Bitmap image)
            {
                // MakeTransparent changes this Bitmap itself, so other users of the same image
                // object see the change too.
                image.MakeTransparent(ImageTransparentColour);
            }
        }
    }
}
