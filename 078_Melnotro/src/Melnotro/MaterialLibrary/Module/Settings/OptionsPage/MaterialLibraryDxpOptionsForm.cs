/*
 * Empty options form that only supplies the page's form instance to its base.
 */
using DXP;
using System.Windows.Forms;

namespace Melnotro.MaterialLibrary.Module.Settings.OptionsPage
{
    public class MaterialLibraryDxpOptionsForm : OptionsForm
    {
        public MaterialLibraryDxpOptionsForm() 
        {
        }
    }
}
