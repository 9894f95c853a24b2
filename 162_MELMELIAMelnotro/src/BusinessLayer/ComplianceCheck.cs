/*
 * Checks every connected pin whose compliance value is not the component default against how its
 * net is tied or pulled, and appends one message per conflict to lists the caller supplies. Nets
 * come from the circuit given at construction, and pins from each net's connected pins. For each
 * pin the first matching case wins: a tie to ground or power is an error; a pull the opposite way
 * is an error or a warning, depending on how many distinct components share the net; a floating
 * signal net is handled the same way. Nothing is cleared, so results build on whatever the lists
 * already hold.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.Melnotro.BusinessLayer
{
    using MELMELIA.Errors;
    public class ComplianceCheck
    {
        private readonly NCCircuit m_circuit;

        public ComplianceCheck(NCCircuit circuit)
        {
            m_circuit = circuit;
        }

        /// <summary>
        /// Appends to errors and warnings without clearing them, so the caller owns resetting the
        /// lists between runs.
        /// </summary>
        public void Check(List<Error> errors, List<Error> warnings)
        {
            foreach (var net in m_circuit.AllNets)
            {
                // Pins left at the component default are skipped here, so no later branch sees
                // them.
                var pins = net.AllConnectedPins.Where(p => p.ComplianceValue != DriveValue.ComponentDefault);
                foreach (var pin in pins)
                {
                    // The tie checks read the category of the pin's own net's super net rather
                    // than the net being iterated, and run before the pull checks, so a pin that
                    // is tied and also pulled gets only the tie error.
                    if (pin.ComplianceValue == DriveValue.DriveHigh && pin.Net.SuperNet.Category == NetCategory.Ground)
                    {
                        errors.Add(new Error("Pin {0} has a compliance value of High, but is tied to ground.", pin.ToDescriptor()));
                    }
                    else if (pin.ComplianceValue == DriveValue.DriveLow && pin.Net.SuperNet.Category == NetCategory.Power)
                    {
                        errors.Add(new Error("Pin {0} has a compliance value of Low, but is tied to power.", pin.ToDescriptor()));
                    }
                    else if (pin.ComplianceValue == DriveValue.DriveHigh && pin.Net.FloatValue == FloatValue.Low)
                    {
                        // Is there another component on this net?
                        if (pin.Net.AllConnectedPins.Select(a => a.Component).Distinct().Count() < 3)
                        {
                            // Node only has this one component on it
                            errors.Add(new Error("Pin {0} has a compliance value of High, but is pulled to ground with no other components on the net.", pin.ToDescriptor()));
                        }
                        else
                        {
                            // Reached when three or more distinct components are on the net; two
                            // components, for example the pin's device and one other, still give
                            // the error above.
                            warnings.Add(new Error("Pin {0} has a compliance value of High, but is pulled to ground.", pin.ToDescriptor()));
                        }
                    }
                    else if (pin.ComplianceValue == DriveValue.DriveLow && pin.Net.FloatValue == FloatValue.High)
                    {
                        // Is there another component on this net?
                        if (pin.Net.AllConnectedPins.Select(a => a.Component).Distinct().Count() < 3)
                        {
                            // Node only has this one component on it
                            errors.Add(new Error("Pin {0} has a compliance value of Low, but is pulled to power with no other components on the net.", pin.ToDescriptor()));
                        }
                        else
                        {
                            // Same threshold as the High case: fewer than three distinct
                            // components is an error, three or more is only a warning.
                            warnings.Add(new Error("Pin {0} has a compliance value of Low, but is pulled to power.", pin.ToDescriptor()));
                        }
                    }
                    else if (pin.ComplianceValue != DriveValue.ComponentDefault)
                    {
                        // Not power or ground
                        if (!pin.Net.SuperNet.IsPowerGround && pin.Net.FloatValue == FloatValue.Float)
                        {
                            // Is there another component on this net
                            if (pin.Net.AllConnectedPins.Select(a => a.Component).Distinct().Count() == 1)
                            {
                                // Node only has this one component on it
                                errors.Add(new Error("Pin {0} has a compliance value of {1}, but is not pulled or tied, and no other components are on the net.", pin.ToDescriptor(), pin.ComplianceValue));
                            }
                            else
                            {
                                // Unlike the pull cases, this check treats the net as lone only
                                // when exactly one distinct component is on it, so two components
                                // already make this a warning. Only nets that are not power or
                                // ground and whose float value is Float reach these branches.
                                warnings.Add(new Error("Pin {0} has a compliance value of {1}, but is not pulled or tied.", pin.ToDescriptor(), pin.ComplianceValue));
                            }
                        }
                    }
                }
            }
        }
    }
}
