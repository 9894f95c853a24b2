/*
 * Joins two pins as a bias-termination link by registering the connector with the nets of its From
 * and To pins, and holds at most one warning for it. TerminatePins builds and connects in one
 * step, while the public constructor leaves Connect to the caller. Disconnect clears the warning
 * and unregisters the connector from both nets.
 */
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.NetClasses
{
    public class NCBiasTermConnector : NCConnectorBase, IErrorAndWarningObservable
    {
        private readonly WarningContainer m_warning = new(null);

        public NCBiasTermConnector(NCPin pin1, NCPin pin2) : base(pin1, pin2, true) { }

        private NCBiasTermConnector(NCPin pin1, NCPin pin2, bool autoConnect) : base(pin1, pin2, true)
        {
            if (autoConnect) Connect();
        }

        public static NCBiasTermConnector TerminatePins(NCPin pin1, NCPin pin2)
        {
            return new NCBiasTermConnector(pin1, pin2, true);
        }

        public override void Connect()
        {
            From.Net.AddBiasTerm(this);
            // Skipping the second add when both pins share one net keeps the connector from being
            // registered twice on that net.
            if (From.Net == To.Net)
                return;
            To.Net.AddBiasTerm(this);
        }

        public override void Disconnect()
        {
            ClearWarning();
            From.Net.RemoveBiasTerm(this);
            To.Net.RemoveBiasTerm(this);
        }

        public bool Attach(IErrorAndWarningObserver observer)
        {
            return m_warning.Attach(observer);
        }

        public override string ToString()
        {
            return "BIAS_TERM " + base.ToString();
        }

        internal void CreateWarning(WarningId code, NCComponent mainWarningSuppressor, params object[] args)
        {
            var warning = new Warning(code, args);
            warning.SetMainWarningSuppressor(mainWarningSuppressor);
            // Assigning replaces any earlier warning, so the connector carries only the latest one
            // until ClearWarning resets it to null.
            m_warning.Value = warning;
        }

        internal void ClearWarning()
        {
            m_warning.Value = null;
        }
    }
}
