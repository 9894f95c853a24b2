/*
 * Base of the pin report exporters. Run stores the pins, file name and component data, then calls
 * PreProcess, DoExport and PostProcess in that order; PreProcess moves an existing target file
 * aside to a timestamped backup so the path is free when DoExport runs. Rewrite mode is on when
 * the component has external pin data loaded from a report of this exporter's kind.
 */
using FPGA.PinMapper.DataTranslators;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.ViewModel;
using Rt_PinInfo.Interfaces;
using System;
using System.IO;

namespace FPGA.PinMapper.PinReport.Exporters
{
    public abstract class PinReportFileExporter
    {
        protected PinTable ReportData { get; private set; }
        protected bool RewriteMode { get; private set; }
        protected PinRecordViewModel[] Pins { get; private set; }
        protected string FileName { get; private set; }
        protected string BackupFileName { get; private set; }

        protected abstract TPinReportFileKind FileKind { get; }
        protected abstract DataTranslator DataTranslator { get; }

        string GenetateBackupFileName(string fileName)
        {
            var backupFileName = Path.Combine(Path.GetDirectoryName(fileName),
                Path.GetFileNameWithoutExtension(fileName));
            var ext = Path.GetExtension(fileName);

            // For "pins.csv" this gives "pins_<yyyyMMdd_HHmmss>.csv" in the same folder; if that
            // is taken, " (1)", " (2)" and so on go before the extension until a free name is
            // found.
            backupFileName += DateTime.Now.ToString("_yyyyMMdd_HHmmss");

            var versionNum = 0;
            var result = backupFileName + ext;
            while (File.Exists(result))
            {
                versionNum++;
                result = $"{backupFileName} ({versionNum}){ext}";
            }

            return result;
        }

        protected virtual void PreProcess()
        {
            if (File.Exists(FileName))
            {
                BackupFileName = GenetateBackupFileName(FileName);
                File.Move(FileName, BackupFileName);
            } else
            {
                // Reset so a later Run on the same exporter does not read a backup left from an
                // earlier one.
                BackupFileName = null;
            }
        }

        protected virtual void PostProcess()
        {
        }

        protected abstract void DoExport();

        public void Run(ComponentViewModel component, PinRecordViewModel[] pins, string fileName)
        {
            ReportData = component.ExternalPinData;
            RewriteMode = component.ExternalPinData != null
                          && component.PinReportFileKind == this.FileKind;
            Pins = pins;
            FileName = fileName;
            PreProcess();
            DoExport();
            PostProcess();
        }
    }
}
