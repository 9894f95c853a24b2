using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using Teigha.DatabaseServices;

namespace Melnotro.Designer.PcbDrawing.Contracts
{
    /// <summary>Modal form that runs a job when shown and closes when it ends.</summary>
    public class ProgressForm : Form
    {
        private readonly Action job;

        public ProgressForm(string title, UiProgressData progressData, Action job, IComponentCompositionService componentCompositionService)
        {
            this.job = job;
            Text = title;
            Width = 360;
            Height = 100;
            StartPosition = FormStartPosition.CenterScreen;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            try
            {
                job();
                DialogResult = DialogResult.OK;
            }
            finally
            {
                Close();
            }
        }
    }

    /// <summary>Unit conversions the DXF import dialog offers.</summary>
    public class DialogMeasurementUnitConversionsProvider
    {
        [Import]
        private IMeasurementUnitsService measurementUnitsService;

        public DialogMeasurementUnitConversionsProvider(IComponentCompositionService componentCompositionService)
        {
            componentCompositionService.SatisfyImportsOnce(this);
        }

        public double UnitToPoints(DxfImportUnits units) =>
            units == DxfImportUnits.Mils ? measurementUnitsService.MilsToPoints(1) : measurementUnitsService.MmsToPoints(1);
    }

    /// <summary>Asks the unit of the DXF file; the unit read from the file header is preselected.</summary>
    public class AskDxfImportSettingsUI : Form
    {
        private readonly ComboBox units = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
        private readonly DialogMeasurementUnitConversionsProvider conversions;

        public AskDxfImportSettingsUI(DxfDatabaseSettings databaseSettings, IComponentCompositionService componentCompositionService,
            DialogMeasurementUnitConversionsProvider conversions)
        {
            this.conversions = conversions;
            Text = "DXF Import";
            units.Items.AddRange(new object[] { DxfImportUnits.Millimeters, DxfImportUnits.Mils });
            units.SelectedItem = databaseSettings.Units == UnitsValue.Mils || databaseSettings.Units == UnitsValue.Inches
                ? DxfImportUnits.Mils : DxfImportUnits.Millimeters;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(units);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public DxfImportSettings DxfImportSettings => new DxfImportSettings
        {
            PointsPerUnit = conversions.UnitToPoints((DxfImportUnits)units.SelectedItem),
            DefaultLineWidth = conversions.UnitToPoints(DxfImportUnits.Millimeters) * 0.1,
            FontFamily = "Txt"
        };
    }
}
