/*
 * Imports a DXF file into a drawing document as document items added through the commands service.
 * ImportFromFile checks that the file exists and can be opened, and has DxfReader parse it. It
 * then gets import settings, either fixed defaults when silent or from a dialog, and runs the
 * translation to native items as the work of a progress form. The resulting items go onto the
 * document's first page inside one multi-command transaction. Every failure returns early, with an
 * error box only when not silent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Melnotro.Designer.PcbDrawing.Contracts
{
    [Export(typeof (IDxfImportingService))]
    internal class DxfImportingService : IDxfImportingService, IDisposable
    {
        /// <summary>
        /// Teigha runtime services live as long as this service: created in the constructor and
        /// released in Dispose.
        /// </summary>
        private Teigha.Runtime.Services runtimeServices;
        /// <summary>
        /// These fields are filled by MEF composition through [Import], not by the constructor, so
        /// they are still null while the constructor runs.
        /// </summary>
        [Import]
        ICommandsService commandsService;
        [Import]
        IComponentCompositionService componentCompositionService;
        [Import]
        IUiService uiService;
        [Import]
        IMeasurementUnitsService measurementUnitsService;

        public DxfImportingService()
        {
            runtimeServices = new Teigha.Runtime.Services();
        }

        public void Dispose()
        {
            runtimeServices.Dispose();
        }

        public void ImportFromFile(string dxfFileName, DrawingDocument document, bool silent)
        {
            DxfReader dxfReader = new DxfReader();
            // The reader is created here rather than by the container, so its own imports must be
            // satisfied before it is used.
            componentCompositionService.SatisfyImportsOnce(dxfReader);

            if (!File.Exists(dxfFileName))
            {
                ShowError("File '" + dxfFileName + "' does not exist.", silent);
                return;
            }
        
            // Checked only after existence, because FileIsLocked treats any open failure as locked
            // and a missing file would otherwise be reported as locked.
            if (FileIsLocked(dxfFileName))
            {
                ShowError("File '" + dxfFileName + "' is locked.", silent);
                return;
            }
        
            if (!dxfReader.ReadDocument(dxfFileName))
            {
                ShowError("Unable to load '" + dxfFileName + "' - data is invalid.", silent);
                return;
            }

            DxfImportSettings importSettings;
            // A false result, meaning the dialog was cancelled, ends the import with nothing added
            // and no message.
            if (GetImportSettings(dxfReader.GetDatabaseSettings(), silent, out importSettings))
            {
                var progressData = new UiProgressData();
                IEnumerable<DrawingDocumentItem> nativeObjects = null;

                // Parsing into native objects runs as the progress form's work action;
                // nativeObjects is read below only after ShowDialog returns.
                new ProgressForm("Importing DXF Document", progressData, () =>
                {
                    uiService.ReportProgress(progressData, "Opening DXF document...", 0, 0);
                    nativeObjects = dxfReader.ReadAndTranslateToNativeObjects(document, importSettings, progressData);
                }, componentCompositionService).ShowDialog();
            
                // Every imported item goes to the first page; a document with no pages yields null
                // here, and that null is passed on as the command's page.
                var page = document.Pages.FirstOrDefault();
                // All additions are grouped into one multi-command transaction, and the finally
                // block commits it even when an Execute call throws partway through.
                commandsService.BeginMultiCommandTransaction();
                try
                {
                    foreach (var item in nativeObjects)
                    {
                        var command = new AddOrRemoveDocumentItemCommand()
                        {
                            Document = item.Document,
                            Add = true,
                            Item = item,
                            Page = page
                        };
                        commandsService.Execute(command);
                    }
                }
                finally
                {
                    commandsService.CommitMultiCommandTransaction(false);
                }
            }
        }

        private bool GetImportSettings(DxfDatabaseSettings dxfDatabaseSettings,
            bool silent, out DxfImportSettings importSettings)
        {
            // Silent defaults are a 0.1 mm line width and a scale of 1 mm per unit, both converted
            // to points.
            if (silent)
            {
                importSettings = new DxfImportSettings();
                importSettings.DefaultLineWidth = measurementUnitsService.MmsToPoints(0.1);
                importSettings.FontFamily = "Txt";
                importSettings.PointsPerUnit = measurementUnitsService.MmsToPoints(1);
                return true;
            }
            else
            {
                return AskImportSettings(dxfDatabaseSettings, out importSettings);
            }
        }

        private bool AskImportSettings(DxfDatabaseSettings dxfDatabaseSettings, out DxfImportSettings importSettings)
        {
            var dialog = new AskDxfImportSettingsUI(dxfDatabaseSettings, componentCompositionService,
                new DialogMeasurementUnitConversionsProvider(componentCompositionService));
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                importSettings = dialog.DxfImportSettings;
                return true;
            }
            importSettings = null;
            return false;
        }

        /// <summary>
        /// Opening for read with ReadWrite sharing fails when another process holds the file
        /// without sharing it; any exception of any kind is reported as locked.
        /// </summary>
        private bool FileIsLocked(string fileName)
        {
            try
            {
                using (new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) { }
                return false;
            }
            catch
            {
                return true;
            }
        }

        private void ShowError(string message, bool silent)
        {
            if (!silent)
            {
                Melnotro.Controls.Wpf.MessageBox.Show(message, "Error", System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Error);
            }
        }
    }
}
