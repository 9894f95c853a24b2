/*
 * Wraps a numbered component pin, exposing its number and a wrapper of its owning component.
 */
using System;
using Lordalia.DB;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;


namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer.NetClasses
{
    internal class LordaliaPin : IDesignerPin
    {
        public LordaliaPin(IZDG_SchComponentPin pin)
        {
            if (pin == null || string.IsNullOrEmpty(pin["pinNumber"]))
                throw new ArgumentException("Cannot create a pin from this object.");
            Number = pin["pinNumber"];
            // A new component wrapper is made per pin; it throws ArgumentException when the owner
            // is not a component or has no reference.
            Component = new LordaliaComponent(pin.Owner as IZDG_SchComponent);
        }

        public string Number { get; }
        public IDesignerComponent Component { get; }

        public string ComponentReference => Component.Reference;
        /// <summary>
        /// Any read of this property throws.
        /// </summary>
        public IDesignerNet Net => throw new NotSupportedException("Net not supported for LordaliaPin");

        public override string ToString()
        {
            // Reference "R1" and number "2" give "R1.2".
            return $"{ComponentReference}.{Number}";
        }
    }
}
