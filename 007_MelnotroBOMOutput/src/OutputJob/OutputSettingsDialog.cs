/*
 * Shows the configuration dialog for an output and reports whether its settings changed. For the
 * violations output it returns that generator's result, which only opens the BOM document.
 * Otherwise the regular generator's dialog runs, and on a change its configuration is exported
 * back into the settings list. If the dialog flags the ActiveBOM view as needing an update, an
 * UpdateActiveBomView command is sent with the BOM file name after the generator has been
 * disposed.
 */
using System.Runtime.InteropServices;
using Melnotro.ActiveBOM;
using Melnotro.BOM.Output.Config;
using DXP;

namespace Melnotro.BOM.Output.OutputJob
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public sealed class OutputSettingsDialog
    {
        public bool Show(OutputSettings settings)
        {
            if (string.Equals(settings.OutputType, "BOM_Violations", System.StringComparison.OrdinalIgnoreCase))
            {
                using (var generator = new BomViolationsOutputGenerator(new OutputConfiguration(settings)))
                    return generator.ShowConfigurationDialog();
            }

            bool activeBomUpdateRequired;
            string bomFileName;
            bool changed;
            using (var generator = new BomOutputGenerator(new OutputConfiguration(settings), new BomOutputConfiguration(settings.Settings)))
            {
                changed = generator.ShowConfigurationDialog(out activeBomUpdateRequired, out bomFileName);
                // Settings are written back only when the dialog reports a change.
                if (changed)
                    generator.Configuration.AsExportable<IParameterList>().ExportTo(settings.Settings);
            }

            if (activeBomUpdateRequired)
            {
                var parameters = string.Empty;
                Utils.SetParamterValue(ref parameters, "Filename", bomFileName);
                Utils.MessageRouterSendCommandToModule("ActiveBOM:UpdateActiveBomView", ref parameters, null);
            }

            return changed;
        }
    }
}
