/*
 * Works out fractional digit counts and matching accuracies for metric and imperial values once,
 * at construction. Metric is fixed at 5 digits. Imperial starts at 3 and is replaced by an integer
 * read from the host options when an options manager is given. Accuracy is ten to the minus
 * digits, so 5 gives 0.00001 and 3 gives 0.001.
 */
using RT_ClientServerInterface;
using RT_PCB;
using System;

namespace Melnotro.MaterialLibrary.Module.Settings.SystemOptions
{
    public class PcbPrecisionProvider: IPrecisionProvider
    {
        public PcbPrecisionProvider(IOptionsManager optionsManager, string specialApplication)
        {
            Initialize(optionsManager, specialApplication);
        }

        public int MetricDigits { get; private set; }

        public int ImperialDigits { get; private set; }

        public double MetricAccuracy { get; private set; }

        public double ImperialAccuracy { get; private set; }

        private void Initialize(IOptionsManager optionsManager, string specialApplication)
        {
            const int DEFALT_METRIC_PRECISION = 5;
            const int DEFALT_IMPERIAL_PRECISION = 3;
            var fractionalDigits_imperial = DEFALT_IMPERIAL_PRECISION;

            if(null != optionsManager)
            {
                const string section_storeParam = "SystemOptions";
                const string externalFileName = "ADVPCB.INI";
                const string fractionalDigits_mil_ExternalName = "FractionalDigits_mil";
                const string application = "AdvPCB";

                // Example: specialApplication App yields App\ADVPCB.INI as the reader path.
                string optionReaderPath = string.Format("{0}\\{1}", specialApplication, externalFileName);
                
                var reader = optionsManager.GetOptionsReader(application, optionReaderPath);
                // The current default is passed as the fallback, so a missing entry keeps 3; the
                // value read is not range-checked.
                fractionalDigits_imperial = reader.ReadInteger(section_storeParam, fractionalDigits_mil_ExternalName, fractionalDigits_imperial);
            }

            SetFractionalDigits(TUnit.eMetric, DEFALT_METRIC_PRECISION);
            SetFractionalDigits(TUnit.eImperial, fractionalDigits_imperial);
        }

        private void SetFractionalDigits(TUnit u, int digits)
        {
            switch (u)
            {
                case TUnit.eMetric:
                    MetricDigits = digits;
                    MetricAccuracy = Math.Pow(10, -MetricDigits);
                    break;
                case TUnit.eImperial:
                    ImperialDigits = digits;
                    ImperialAccuracy = Math.Pow(10, -ImperialDigits);
                    break;
                default:
                    // Only the two units are handled; any other TUnit value throws.
                    throw new Exception("Unexpected Unit");
            }
        }
    }
}
