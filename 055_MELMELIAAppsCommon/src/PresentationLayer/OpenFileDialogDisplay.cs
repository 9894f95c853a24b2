/*
 * Open-file variant of FileDialogDisplay: the constructor forwards the state and optional title
 * formatter to the base unchanged.
 */
using System.Windows.Forms;
using System.Windows.Native;
using MELMELIA.AppsCommon.BusinessLayer.Event;
using MELMELIA.AppsCommon.BusinessLayer.Validation;
using MELMELIA.AppsCommon.DataLayer.Settings;
using MELMELIA.Common;
using MELMELIA.Test.Ui;
using MELMELIA.XJEase.Runtime;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    public class OpenFileDialogDisplay : FileDialogDisplay<OpenFileDialog>
    {
        public OpenFileDialogDisplay(FileDialogState state, TitleFormatter titleFormatter = null) : base(state, titleFormatter)
        {}

        /// <summary>
        /// Returns the OpenFileDialog it is given as the base's IFileDialog, with no wrapper around
        /// it.
        /// </summary>
        protected override IFileDialog ConvertDialog(OpenFileDialog dlg) => dlg;
    }
}
