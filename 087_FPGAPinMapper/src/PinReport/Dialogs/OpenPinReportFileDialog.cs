/*
 * Open-file dialog for pin report files. It shows every report file type, allows one file, and
 * maps its filter choice to a pin report file kind.
 */
using DevExpress.Mvvm.UI;
using Rt_PinInfo.Interfaces;

namespace FPGA.PinMapper.PinReport.Dialogs
{
    public class OpenPinReportFileDialog : OpenFileDialogService, IOpenPinReportFileDialog
    {
        public OpenPinReportFileDialog()
        {
            Filter = PinReportFileExts.AllFileTypesFilter;
            FilterIndex = 1;
            Multiselect = false;
        }

        public TPinReportFileKind FileKind
        {
            // FilterIndex is 1-based, while PinReportFileExts uses 0-based indices. For example,
            // FilterIndex 2 maps to index 1.
            get => PinReportFileExts.GetFileKindByFilterIndex(FilterIndex - 1);
            set
            {
                var fileKindFilterIndex = PinReportFileExts.GetFilterIndexByFileKind(value);
                // A kind with no filter selects the first filter.
                if (fileKindFilterIndex < 0) fileKindFilterIndex = 0;

                FilterIndex = fileKindFilterIndex + 1;
            }
        }
    }
}
