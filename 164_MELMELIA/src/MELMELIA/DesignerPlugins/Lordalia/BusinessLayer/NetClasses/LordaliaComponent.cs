/*
 * Wraps a schematic component so it can be read as a designer component, taking its reference,
 * part name, value, categorisation attribute and pins from the underlying object's attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lordalia.DB;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;


namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer.NetClasses
{
    internal class LordaliaComponent : IDesignerComponent
    {
        private readonly IZDG_SchComponent m_cmp;

        public LordaliaComponent(IZDG_SchComponent cmp)
        {
            // Only components with a non-empty reference can be wrapped, so callers must filter
            // first or catch the ArgumentException.
            if (cmp == null || string.IsNullOrEmpty(cmp["reference"]))
                throw new ArgumentException("Cannot create a component from this object.");
            m_cmp = cmp;
            // The reference is read once and cached, and it also serves as the logical reference.
            Reference = m_cmp["reference"];
        }

        // IDesignerComponent implementation.
        public string Id => m_cmp.IdString.Split('.').Last();
        /// <summary>
        /// Everything before the last '.' of the hierarchy id, e.g. "sht2/IEC3".
        /// </summary>
        public string SheetId => m_cmp.GetSheetId();
        public string Reference { get; }
        public string Description => m_cmp["partName"];
        public string Value => m_cmp["value"];
        public string CategorisationString => m_cmp["melmeliaCategorisation"];
        public string LogicalReference => Reference;
        /// <summary>
        /// Enumerated lazily, so each read walks the pins again and creates new pin wrappers.
        /// </summary>
        public IEnumerable<IDesignerPin> Pins
        {
            get
            {
                foreach (IZDG_SchComponentPin cnxn in m_cmp.Pins)
                {
                    // Pins without a pin number cannot be wrapped, so they are skipped.
                    if (cnxn != null && !string.IsNullOrEmpty(cnxn["pinNumber"]))
                        yield return new LordaliaPin(cnxn);
                }
            }
        }

        public IDesignerPin GetPin(string pinNumber)
        {
            // Returns null when no pin has that number, and a linear scan is run on every call.
            return Pins.FirstOrDefault(p => p.Number == pinNumber);
        }

        public override string ToString()
        {
            return Reference;
        }
    }
}
