/*
 * Save-file dialog for pin reports whose filter list can be narrowed to a chosen set of file
 * kinds. When AvailableFileKinds is non-empty, FileKind maps the 1-based FilterIndex into that
 * array. Otherwise it maps into the full list from PinReportFileExts. A kind that is not in the
 * current list selects the first filter.
 */
using System;
using DevExpress.Mvvm.UI;
using FPGA.PinMapper.Helpers;
using Rt_PinInfo.Interfaces;

namespace FPGA.PinMapper.PinReport.Dialogs
{
    public class SavePinReportFileDialog : SaveFileDialogService, ISavePinReportFileDialog
    {
        private TPinReportFileKind[] availableFileKinds;

        public SavePinReportFileDialog()
        {
            AvailableFileKinds = null;
        }


        public TPinReportFileKind FileKind
        {
            get
            {
                var index = FilterIndex - 1;
                // FilterIndex 1 returns AvailableFileKinds[0].
                if (!AvailableFileKinds.IsNullOrEmpty()) return AvailableFileKinds[index];
                return PinReportFileExts.GetFileKindByFilterIndex(index);
            }
            set
            {
                int index = AvailableFileKinds.IsNullOrEmpty()
                    ? PinReportFileExts.GetFilterIndexByFileKind(value)
                    : Array.IndexOf(AvailableFileKinds, value); 
                if (index < 0) index = 0;

                FilterIndex = index + 1;
            }
        }

        public TPinReportFileKind[] AvailableFileKinds
        {
            get => availableFileKinds;
            set
            {
                // Rebuilding the filter resets FilterIndex to 1, so an equal array is ignored to
                // keep the current choice.
                if (availableFileKinds.TheSameAs(value)) return;

                Filter = PinReportFileExts.GetFilterForKinds(value);
                FilterIndex = 1;
                availableFileKinds = value;
            }
        }
    }
}
