/*
 * DevExpress open-file dialog service extended with a pin report file kind that can be read and
 * set.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using Rt_PinInfo.Interfaces;

namespace FPGA.PinMapper.PinReport.Dialogs
{
    public interface IOpenPinReportFileDialog : IOpenFileDialogService
    {
        TPinReportFileKind FileKind { get; set; }
    }
}
