/*
 * DevExpress save-file dialog service that also holds the chosen pin report file kind and the
 * array of kinds offered.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using Rt_PinInfo.Interfaces;

namespace FPGA.PinMapper.PinReport.Dialogs
{
    public interface ISavePinReportFileDialog : ISaveFileDialogService
    {
        TPinReportFileKind FileKind { get; set; }

        TPinReportFileKind[] AvailableFileKinds { get; set; }
    }
}
