/*
 * Adds to transmission-line data its calculator configuration and nullable counts of electric
 * layers to the top and bottom references.
 */
namespace Melnotro.LayerStackManager
{
    using System;
    using Melnotro.ImpedanceCalculator;

    public interface ITransmissionLine : ITransmissionLineData
    {
        TLConfig TLConfig { get; }

        Int32? ElectricLayersToTopRef { get; }
        Int32? ElectricLayersToBottomRef { get; }
    }
}
