/*
 * Writes each pin record's normalized external net name onto its schematic pin as a parameter
 * named ExternalNetName. SetPinsExternalNetNames brackets the batch with PreProcess and
 * PostProcess and hands each record to the inherited UpdatePins, which calls
 * SetPinExternalNetName(PinRecordViewModel). That method finds the schematic pin and passes the
 * name to the overload that adds, rewrites or removes the parameter.
 */
using System.Linq;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.ViewModel;
using Rt_Schematic;
using static FPGA.PinMapper.Helpers.Sch.SchIteratorHelper;

namespace FPGA.PinMapper.Updaters.Sch
{
    internal class SchExternalNetNamesUpdater : SchPinUpdater
    {
        internal SchExternalNetNamesUpdater()
        {
        }

        private void RemoveParameters(ISch_Pin sch_pin, ISch_Parameter[] sch_parameters)
        {
            foreach (var sch_parameter in sch_parameters)
            {
                sch_pin.Remove_Parameter(sch_parameter);
            }
        }

        /// <summary>
        /// The parameter handed back through the out argument is discarded.
        /// </summary>
        private void AddParameter(ISch_Pin sch_pin, string name, string value)
        {
            sch_pin.Add_Parameter(name, value, out var parameter);
        }

        private void SetParameterValue(ISch_Parameter sch_parameter, string value)
        {
            sch_parameter.SetState_Text(value);
        }

        /// <summary>
        /// Collects the pin's first-level parameters whose name matches ExternalNetName, then
        /// leaves at most one of them, holding the new value. Example: three matches and the value
        /// "CLK" give the first one the text "CLK" and remove the other two.
        /// </summary>
        private void SetPinExternalNetName(ISch_Pin sch_pin, string externalNetName)
        {
            var sch_parameters = sch_pin.GetItems(TIterationDepth.eIterateFirstLevel, TObjectId.Parameter)
                .Cast<ISch_Parameter>()
                .Where(p => StringHelper.SameText("ExternalNetName", p.GetState_Name()))
                .ToArray();

            // A null or empty name removes every match, leaving the pin with no such parameter.
            if (string.IsNullOrEmpty(externalNetName))
            {
                RemoveParameters(sch_pin, sch_parameters);
                return;
            }

            if (sch_parameters.Length == 0)
            {
                AddParameter(sch_pin, "ExternalNetName", externalNetName);
                return;
            }

            SetParameterValue(sch_parameters[0], externalNetName);

            if (sch_parameters.Length > 1)
            {
                RemoveParameters(sch_pin, sch_parameters.Skip(1).ToArray());
            }
        }

        private void SetPinExternalNetName(PinRecordViewModel pinRecord)
        {
            var sch_pin = GetSchObject<ISch_Pin>(pinRecord.Pin);
            // A record whose pin has no schematic object is skipped without a message.
            if (sch_pin == null)
            {
                return;
            }

            SetPinExternalNetName(sch_pin, pinRecord.ExternalData?.NormalizedNetName);
        }

        internal void SetPinsExternalNetNames(string projectFullPath, PinRecordViewModel[] pins)
        {
            // PostProcess runs in finally, so it follows PreProcess even when UpdatePins throws.
            PreProcess();
            try
            {
                UpdatePins(projectFullPath, pins, SetPinExternalNetName);
            }
            finally
            {
                PostProcess();
            }
        }
    }
}
