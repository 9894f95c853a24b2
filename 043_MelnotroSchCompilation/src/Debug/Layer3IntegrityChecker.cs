/*
 * Checks compiled data for visible pins that lack a global or local signal, stopping at the first
 * one found. In test mode a failure throws IntegrityCheckerException. Otherwise the failure is
 * logged as an error and the failing result is returned to the caller.
 */
namespace Melnotro.Sch.Compilation.Debug
{
    using Melnotro.Sch.Base.Utils;
    using Melnotro.Sch.Compilation.Model;
    using Melnotro.Sch.Core.Debug;
    using Melnotro.Sch.SignalCreator.Model;
    using NLog;
    using System.Linq;

    public class Layer3IntegrityChecker
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly string projectFilePath;

        private readonly CompiledData compiledData;

        public Layer3IntegrityChecker(string projectFilePath, CompiledData compiledData)
        {
            this.projectFilePath = projectFilePath;
            this.compiledData = compiledData;
        }

        public IntegrityCheckerResult Check()
        {
            var pinResult = this.CheckPinsSignals();
            if (!pinResult.Result)
            {
                var message = $"Validation of {PathHelper.GetFileNameWithoutExtension(this.projectFilePath)}'s CompiledData: {pinResult.Message}";
                if (DebugAdapter.Instance.TestMode)
                {
                    throw new IntegrityCheckerException(message);
                }

                Logger.Error(message);
            }

            return pinResult;
        }

        private IntegrityCheckerResult CheckPinsSignals()
        {
            // Walks every pin of every part instance. Success is returned only after all pins
            // pass.
            foreach (var instances in this.compiledData.GetParts().Values)
            {
                foreach (var pinInfo in instances.SelectMany(partInfo => partInfo.GetPins()))
                {
                    if (!this.IsPinHiddenOrAssociatedWithSignals(pinInfo, out var result))
                    {
                        return result;
                    }
                }
            }

            return new IntegrityCheckerResult(true);
        }

        private bool IsPinHiddenOrAssociatedWithSignals(PinInfo pinInfo, out IntegrityCheckerResult result)
        {
			// Hidden pins pass without any signal check.
			if (!pinInfo.Value.IsHidden())
			{
				var message = string.Empty;
                // The global signal is checked first, so a pin missing both signals reports only
                // the global one.
                if (pinInfo.GlobalSignal is null)
                {
                    message = $"PinInfo {pinInfo.GetDesignator(".")} from {pinInfo.Value.GetSchematicName()} isn't associated with any GlobalSignalInfo.";
                }
                else if (pinInfo.LocalSignal is null)
                {
                    message = $"PinInfo {pinInfo.GetDesignator(".")} from {pinInfo.Value.GetSchematicName()} isn't associated with any LocalSignalInfo.";
                }

				if (!string.IsNullOrEmpty(message))
				{
                    result = new IntegrityCheckerResult(false, message);
					return false;
				}
			}

            // On success the result is null; callers read it only when false is returned.
            result = null;
			return true;
		}
    }
}
