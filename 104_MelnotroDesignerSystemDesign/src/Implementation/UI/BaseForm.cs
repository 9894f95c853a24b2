/*
 * DevExpress form base whose ApplyStyle uses the default style when no skin name is set, otherwise
 * the skin.
 */
using DevExpress.XtraEditors;

namespace Melnotro.Designer.SystemDesign.Implementation.UI
{
    public class BaseForm : XtraForm
    {
        protected void ApplyStyle()
        {
            if (string.IsNullOrEmpty(Melnotro.Controls.Style.SkinName))
                Melnotro.Controls.Style.ApplyDefaultStyle(this);
            else
                Melnotro.Controls.Style.ApplySkin(this);
        }
    }
}
