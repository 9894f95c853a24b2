/*
 * Runs one output job for the host. The constructor builds an OutputConfiguration and picks the
 * violations generator when the output type is BOM_Violations, ignoring case, and the regular BOM
 * generator otherwise. GetOutputFileNames joins the generator's names with the host's target
 * folder. GenerateOutput uses the configured target with notifications on, and Dispose releases
 * the generator when it is disposable.
 */
using System;
using System.Runtime.InteropServices;
using Melnotro.ActiveBOM;
using Melnotro.BOM.Factory;
using Melnotro.BOM.Output.Config;
using RT_CommonInterfaces;

namespace Melnotro.BOM.Output.OutputJob
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public sealed class OutputHost
    {
        private readonly string targetFolder;
        private readonly IBaseOutputGenerator generator;

        public OutputHost(OutputSettings settings, string targetFolder)
        {
            // A null folder becomes empty, so Path.Combine later returns the bare file names.
            this.targetFolder = targetFolder ?? string.Empty;

            var configuration = new OutputConfiguration(settings, targetFolder);
            if (string.Equals(configuration.OutputType, "BOM_Violations", StringComparison.OrdinalIgnoreCase))
            {
                generator = new BomViolationsOutputGenerator(configuration);
            }
            else
            {
                generator = new BomOutputGenerator(configuration, new BomOutputConfiguration(settings.Settings));
            }
        }

        public void GetOutputFileNames(IStrings fileNames)
        {
            generator.GetOutputFileNames().ForEach(fn => fileNames.Add(System.IO.Path.Combine(targetFolder, fn)));
        }

        public void GenerateOutput()
        {
            // A null folder and file name make the generator fall back to the configured defaults.
            generator.GenerateOutput(null, null, true, true, false);
        }

        public void Dispose()
        {
            (generator as IDisposable)?.Dispose();
        }
    }
}
