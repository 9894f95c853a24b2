/*
 * Wraps a workspace part as a component and reads every property from that first part each time it
 * is accessed, so nothing is cached. Pins are wrapped one at a time as they are enumerated.
 * Parameters are gathered into a read-only name-to-value map, which the Value and categorisation
 * lookups search. Further parts that share the same physical designator can be attached with
 * AddPart, and PartNames lists the full designators of all attached parts.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Melnotro.Properties;
using MELMELIA.Common;

namespace MELMELIA.Melnotro.BusinessLayer.NetClasses
{
    using System.Collections.ObjectModel;
    using MELMELIA.Collections;
    using EDP = RT_Workspace;
    internal class MelnotroComponent
    {
        /// <summary>
        /// Source of all properties except PartNames; the parts added later only contribute their
        /// designators.
        /// </summary>
        private readonly EDP.IPart m_baseCmp;
        private readonly List<EDP.IPart> m_parts = new List<EDP.IPart>();

        public MelnotroComponent(EDP.IPart cmp)
        {
            m_baseCmp = cmp;
            m_parts.Add(cmp);
        }

        public string Reference { get { return m_baseCmp.DM_PhysicalDesignator(); } }
        public string LogicalReference { get { return m_baseCmp.DM_LogicalDesignator(); } }
        public IEnumerable<MelnotroPin> Pins { get { for (int i = 0; i < m_baseCmp.DM_PinCount(); ++i) yield return new MelnotroPin(m_baseCmp.DM_Pins(i)); } }
        public string PartType { get { return m_baseCmp.DM_PartType(); } }
        public string Description { get { return m_baseCmp.DM_Description(); } }
        public string Footprint { get { return m_baseCmp.DM_Footprint(); } }

		public string Value
		{
			get
			{
				string value = null;
				var paramsByName = Parameters.ToDictionary();

				// Tries the spellings "Value", "VALUE" and "value" in that order, then "ValueIEC";
				// if none exists, the result is null.
				if (!paramsByName.TryGetValue("Value", out value)
					&& !paramsByName.TryGetValue("VALUE", out value)
					&& !paramsByName.TryGetValue("value", out value))
				{
					paramsByName.TryGetValue("ValueIEC", out value);					
				}

				return value;
			}
		}

        public string CategorisationString
        {
            get
            {
                string categorisation = null;
                // Returns null when the part has no parameter with the name from the resources.
                Parameters.TryGetValue(Resources.Melmelia_Parameter, out categorisation);
                return categorisation;
            }
        }

        public IEnumerable<string> PartNames
        {
            get
            {
                foreach (var part in m_parts)
                    yield return part.DM_FullPhysicalDesignator();
            }
        }

        public ReadOnlyDictionary<string, string> Parameters
        {
            get
            {
                var parameters = new Dictionary<string, string>();
                for (int i = 0; i < m_baseCmp.DM_ParameterCount(); ++i)
                {
                    var paramName = m_baseCmp.DM_Parameters(i).DM_Name();
                    // Parameters with null names are skipped, and when a name repeats, the first
                    // value wins.
                    if (paramName != null && !parameters.ContainsKey(paramName))
                        parameters.Add(paramName, m_baseCmp.DM_Parameters(i).DM_Value());
                }
                return new ReadOnlyDictionary<string, string>(parameters);
            }
        }

        /// <summary>
        /// A part with no pins counts as passive, because All over an empty sequence is true.
        /// </summary>
        public bool IsPassiveComponent { get { return Pins.All(p => p.ElectricalType == "Passive"); } }

        public void AddPart(EDP.IPart part)
        {
            // Only parts with the same physical designator as the first part may be added; any
            // other part raises ArgumentException.
            if (part.DM_PhysicalDesignator() != Reference)
                throw new System.ArgumentException("Cannot add a part with a different designator to the original component.");

            m_parts.Add(part);
        }

        public override string ToString() { return Reference; }
    }
}
