/*
 * Adapts a SaveFileDialog to the shared file dialog base and always reports that multiple
 * selection is off.
 */
using System.Windows.Forms;

namespace MELMELIA.Test.Ui
{
    internal class SaveFileDialogAdaptor : FileDialogAdaptor
    {
        public override bool Multiselect => false;

        public SaveFileDialogAdaptor(SaveFileDialog dialog) : base(dialog)
        {
        }
    }
}
