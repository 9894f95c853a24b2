/*
 * Adapts one or more project parts that share a physical designator to the plugin's component
 * interface. Every property is read live from the first part passed in. Later parts are only kept
 * in m_parts. The parameter map is rebuilt on each access, and Value, CategorisationString and
 * GetPin all read from these fresh lookups.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.SDK;
using MELMELIA.Collections;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.DesignerPlugins.Common.Properties;

namespace MELMELIA.DesignerPlugins.Melnotro.BusinessLayer.NetClasses
{
    class MelnotroComponent : IDesignerComponent
    {
        private readonly EDP.IPart m_baseCmp;
        /// <summary>
        /// Holds every part of the device, the first one included. Members here read only from
        /// m_baseCmp.
        /// </summary>
        private readonly List<EDP.IPart> m_parts = new List<EDP.IPart>();

        public MelnotroComponent(EDP.IPart cmp)
        {
            m_baseCmp = cmp;
            m_parts.Add(cmp);
        }

        public string Reference => m_baseCmp.DM_PhysicalDesignator();
        public string LogicalReference => m_baseCmp.DM_LogicalDesignator();
        public string Description => m_baseCmp.DM_Description();

        /// <summary>
        /// Checks "Value", "VALUE", "value" and then "ValueIEC", in that order. The result is null
        /// when none of them is present.
        /// </summary>
        public string Value
        {
            get
            {
                var dict = Parameters.ToDictionary();
                if (!dict.TryGetValue("Value", out string val)
                    && !dict.TryGetValue("VALUE", out val)
                    && !dict.TryGetValue("value", out val))
                {
                    dict.TryGetValue("ValueIEC", out val);
                }
                return val;
            }
        }

        public IReadOnlyDictionary<string, string> Parameters
        {
            get
            {
                // Built again on every read. Parameters with a null name are skipped, and when a
                // name repeats, the first value is kept.
                var parameters = new Dictionary<string, string>();
                for (int i = 0; i < m_baseCmp.DM_ParameterCount(); i++)
                {
                    string attrName = m_baseCmp.DM_Parameters(i).DM_Name();
                    if (attrName != null
                        && !parameters.ContainsKey(attrName))
                    {
                        parameters.Add(attrName, m_baseCmp.DM_Parameters(i).DM_Value());
                    }
                }

                return parameters;
            }
        }

        /// <summary>
        /// Null when the part has no parameter with the Melmelia parameter name.
        /// </summary>
        public string CategorisationString => Parameters.TryGetValue(Resources.Melmelia_Parameter, out string val) ? val : null;

        public IEnumerable<IDesignerPin> Pins
        {
            get
            {
                for (int iPin = 0; iPin < m_baseCmp.DM_PinCount(); ++iPin)
                {
                    // Produces new pin wrappers lazily on every enumeration. The MelnotroPin
                    // constructor throws for any item that has no pin number.
                    yield return new MelnotroPin(m_baseCmp.DM_Pins(iPin));
                }
            }
        }

        public void AddPart(EDP.IPart part)
        {
            // Guards the rule that all parts of a component share one physical designator.
            if (part.DM_PhysicalDesignator() != Reference)
            {
                throw new System.ArgumentException("Cannot add a part with a different designator to the original component.");
            }

            m_parts.Add(part);
        }

        /// <summary>
        /// Linear search through new wrappers. It returns the first pin whose number matches
        /// exactly, or null.
        /// </summary>
        public IDesignerPin GetPin(string pinNumber)
        {
            foreach (IDesignerPin pin in Pins)
            {
                if (pin.Number == pinNumber)
                {
                    return pin;
                }
            }

            return null;
        }

        public override string ToString()
        {
            return Reference;
        }
    }
}
