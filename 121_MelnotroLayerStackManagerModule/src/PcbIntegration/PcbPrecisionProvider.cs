/*
 * Holds the fractional digit counts and the matching accuracy steps for metric and imperial
 * values. The static constructor computes them once, on first access to any member. Metric
 * precision is fixed at five digits. Imperial starts at three and is replaced by the
 * FractionalDigits_mil entry of the PCB options file when a client API is available.
 */
using System;
// using RT_PCB = Melnotro.PCB.Basic; (host interop namespace of this name is the global one)
// using RT_ClientServerInterface = Melnotro.EDP.Basic; (host interop namespace of this name is the global one)
using Melnotro.Infrastructure.Composition;

namespace Melnotro.LayerStackManager.Module.PcbIntegration
{
    public static class PcbPrecisionProvider
    {
        static PcbPrecisionProvider()
        {
            Initialize();
        }

        public static int MetricDigits { get; private set; }
        public static int ImperialDigits { get; private set; }

        public static double MetricAccuracy { get; private set; }
        public static double ImperialAccuracy { get; private set; }

        private static void Initialize()
        {
            int metricDigits = 5;
            int imperialDigits = 3;

            // With no client, the null-conditional leaves clientApi null, so the defaults stay and
            // no options are read.
            RT_ClientServerInterface.IClient client = DXP.GlobalVars.Client;
            RT_ClientServerInterface.IClientAPI_Interface clientApi = client?.GetClientAPI();
            if (clientApi != null)
            {
                RT_ClientServerInterface.IOptionsReader pcbDocumentOptions = client.GetOptionsManager().GetOptionsReader("AdvPCB", clientApi.SpecialFolder_MelnotroApplicationData() + @"\ADVPCB.INI");
                imperialDigits = pcbDocumentOptions.ReadInteger("SystemOptions", "FractionalDigits_mil", imperialDigits);
            }

            SetFractionalDigits(RT_PCB.TUnit.eMetric, metricDigits);
            SetFractionalDigits(RT_PCB.TUnit.eImperial, imperialDigits);
        }

        /// <summary>
        /// Accuracy is ten to the power of minus digits, so three digits give 0.001. A unit other
        /// than metric or imperial throws.
        /// </summary>
        private static void SetFractionalDigits(RT_PCB.TUnit u, int digits)
        {
            switch (u)
            {
                case RT_PCB.TUnit.eMetric:
                    MetricDigits = digits;
                    MetricAccuracy = Math.Pow(10, -MetricDigits);
                    break;
                case RT_PCB.TUnit.eImperial:
                    ImperialDigits = digits;
                    ImperialAccuracy = Math.Pow(10, -ImperialDigits);
                    break;
                default:
                    throw new Exception("Unexpected Unit");
            }
        }
    }
}
