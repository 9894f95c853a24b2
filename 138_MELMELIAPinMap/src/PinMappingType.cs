/*
 * Defines a closed set of pin mapping kinds as static instances, each with a name, optional
 * display and preamble names, and flags for obsolescence and XJ-Link support. The private
 * constructor keeps callers from making more. All finds the instances by reflecting over public
 * static properties of this type, so a new static property is listed with no further registration.
 * GetByName looks a kind up by its Name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MELMELIA.PinMap
{
    public sealed class PinMappingType
    {
        public static PinMappingType OldXilinx { get; } = new PinMappingType
        {
            Name = "OldXilinx",
            DisplayName = "Xilinx",
            PreambleName = "XILINX",
            IsObsolete = true
        };

        public static PinMappingType MultiIce { get; } = new PinMappingType { Name = "MultiIce", DisplayName = "Multi-ICE", PreambleName = "MULTIICE" };

        public static PinMappingType ByteBlaster { get; } = new PinMappingType { Name = "ByteBlaster", PreambleName = "BYTEBLASTER" };

        public static PinMappingType MELMELIA { get; } = new PinMappingType { Name = "MELMELIA", PreambleName = "MELMELIA" };

        /// <summary>
        /// Kinds that set SupportsXJLink1 to false override the true default; every kind shown
        /// leaves SupportsXJLink2 true.
        /// </summary>
        public static PinMappingType XJDemo4 { get; } = new PinMappingType
        {
            Name = "XJDemo4",
            SupportsXJLink1 = false
        };

        public static PinMappingType XilinxAdapter { get; } = new PinMappingType
        {
            Name = "XilinxAdapter",
            DisplayName = "MELMELIA Xilinx Adapter",
            SupportsXJLink1 = false
        };

        public static PinMappingType Chains2 { get; } = new PinMappingType
        {
            Name = "Chains2",
            DisplayName = "2 Chains",
            SupportsXJLink1 = false
        };

        public static PinMappingType Chains3 { get; } = new PinMappingType
        {
            Name = "Chains3",
            DisplayName = "3 Chains",
            SupportsXJLink1 = false
        };

        public static PinMappingType Chains4 { get; } = new PinMappingType
        {
            Name = "Chains4",
            DisplayName = "4 Chains",
            SupportsXJLink1 = false
        };

        public static PinMappingType Safe { get; } = new PinMappingType
        {
            Name = "Safe",
            DisplayName = "Safe"
        };

        public string Name { get; private set; }

        /// <summary>
        /// Falls back to Name when no display name was set, so ByteBlaster displays as
        /// "ByteBlaster".
        /// </summary>
        public string DisplayName
        {
            get => m_displayName ?? Name;

            private set => m_displayName = value;
        }

        /// <summary>
        /// Stays null for kinds that set none, such as Safe and the chain kinds.
        /// </summary>
        public string PreambleName { get; private set; }

        public bool IsObsolete { get; private set; }

        public bool SupportsXJLink1 { get; private set; } = true;

        public bool SupportsXJLink2 { get; private set; } = true;

        private PinMappingType()
        {
        }

        public override string ToString()
        {
            return Name;
        }

        private string m_displayName;

        /// <summary>
        /// Reflection runs on each access, reading only properties whose type is PinMappingType,
        /// with a null target because they are static.
        /// </summary>
        public static IEnumerable<PinMappingType> All => typeof(PinMappingType)
            .GetProperties(BindingFlags.Public | BindingFlags.Static)
            .Where(f => f.PropertyType == typeof(PinMappingType))
            .Select(f => (PinMappingType)f.GetValue(null));

        /// <summary>
        /// Compares using the invariant culture and ignoring case, so "multiice" finds MultiIce;
        /// returns null when nothing matches.
        /// </summary>
        public static PinMappingType GetByName(string name)
        {
            return All.FirstOrDefault(t => string.Equals(t.Name, name, System.StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
