/*
 * Wraps a schematic component pin as a net port, copying the part name, reference and pin label
 * from string properties and casting the owning component's type code to PortType flags. Each Is
 * property tests a single flag through HasType.
 */
using System;
using Lordalia.DB;

namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer.NetClasses
{
    [Flags]
    enum PortType 
    {
        None = 0, 
        Part = 4,
        Power = 32,
        Ground = 64,
        Hierarchy = 256,
        Sheet = 512,
        Global = 2048,
        /// <summary>
        /// The combined values hold two bits each; for example, a type code of 32 + 2048 = 2080
        /// casts to PowerGlobal.
        /// </summary>
        PowerGlobal = Power + Global,
        GroundGlobal = Ground + Global
    }


    class LordaliaPort
    {
        public LordaliaPort(IZDG_SchComponentPin pin)
        {
            // The pin must exist and belong to an IZDG_SchComponent; otherwise construction fails
            // with ArgumentException.
            if (pin == null || !(pin.Owner is IZDG_SchComponent component))
            {
                throw new ArgumentException("Cannot create a net port from this object.");
            }

            PortName = component["partName"];
            PinLabel = pin["pinLabel"];
            Reference = component["reference"];

            // The cast keeps every bit, including bits with no named member, and ToString then
            // shows a number instead of flag names.
            Type = (PortType)component.Type;
        }

        public string PortName { get; }
        public string PinLabel { get; }
        public string Reference { get; }
        PortType Type { get; }

        public bool IsValidSheetSymbol
        {
            get => Type.HasType(PortType.Part) && 
                   !string.IsNullOrEmpty(Reference) && 
                   !string.IsNullOrEmpty(PinLabel);
        }

        public bool IsPower => Type.HasType(PortType.Power);
        public bool IsGround => Type.HasType(PortType.Ground);
        public bool IsHierarchyConnector => Type.HasType(PortType.Hierarchy);
        public bool IsSheetConnector => Type.HasType(PortType.Sheet);
        public bool IsGlobalConnector => Type.HasType(PortType.Global);

        public override string ToString() => $"{PortName}, {PinLabel}, Type: {Type}";
    }
}
