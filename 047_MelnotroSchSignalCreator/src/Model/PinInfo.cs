/*
 * Describes one part pin in the hierarchy: the pin object, its name, the owning part's unique id
 * and the component designator. It also holds a back-reference to the part, which PartInfo.AddPin
 * sets. The designator 'component.pin' is built on demand and cached for the default separator. A
 * '@' in the part id marks a pin that comes from an alternate part, and the text after it is the
 * project variant description. Equality adds case-insensitive checks of name, part id and
 * designator to the base comparison. Hashing uses only the base, so equal pins hash alike.
 */
using System;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Project;
using Rt_Schematic;

namespace Melnotro.Sch.SignalCreator.Model
{
    public class PinInfo : BaseObjectInfo, IEquatable<PinInfo>
    {
        public new Pin Value => base.Value as Pin;

        public string PinName { get; }

        public string PartUniqueId { get; }

        public string ComponentDesignator { get; }

        public IPartInfo Part { get; set; }

        // do not create copy of Designator during every invokation
        private string designatorInDefaultForm;

        public PinInfo(Layer3Id id, Pin pin, HierarchyPath hierarchyPath, string pinName, string partUniqueId, string componentDesignator)
            : base(id, TObjectId.eObjectTypePin, pin, hierarchyPath)
        {
            PinName = pinName;
            PartUniqueId = partUniqueId;
            ComponentDesignator = componentDesignator;
        }

        public string GetDesignator(string separator = ".")
        {
            if (separator != ".")
            {
                return ComponentDesignator + separator + PinName;
            }

            // Only the '.' form is cached; any other separator builds a new string on each call,
            // so 'U1', '3' and '-' give 'U1-3'.
            if (designatorInDefaultForm == null)
            {
                designatorInDefaultForm = ComponentDesignator + "." + PinName;
            }

            return designatorInDefaultForm;
        }

        public bool DoesItComeFromAlternatePart()
        {
            return PartUniqueId.IndexOf('@') != -1;
        }

        public string GetProjectVariantDescription()
        {
            int indexOfAterisk = PartUniqueId.IndexOf('@');
            // 'id@V2' gives 'V2', and an id without '@' gives an empty string.
            return indexOfAterisk != -1 ? PartUniqueId.Substring(indexOfAterisk + 1) : string.Empty;
        }

        public override string ToString()
        {
            return GetDesignator();
        }

        public override bool Equals(Object obj)
        {
            if (obj is PinInfo pinInfo)
                return Equals(pinInfo);
            return false;
        }

        public bool Equals(PinInfo other)
        {
            return base.Equals(other) &&
                other != null &&
                PinName.Equals(other.PinName, StringComparison.OrdinalIgnoreCase) &&
                PartUniqueId.Equals(other.PartUniqueId, StringComparison.OrdinalIgnoreCase) &&
                ComponentDesignator.Equals(other.ComponentDesignator, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
