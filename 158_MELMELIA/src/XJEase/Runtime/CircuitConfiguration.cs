/*
 * Holds protobuf-serialised circuit settings: explorer availability, the names of boards with
 * layout or schematic data, and a warning flag.
 */
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace MELMELIA.XJEase.Runtime
{
    [ProtoContract]
    public class CircuitConfiguration
    {
        public CircuitConfiguration(
            bool isExplorerAvailable = false,
            IEnumerable<string> boardsWithLayout = null,
            IEnumerable<string> boardsWithSchematic = null,
            bool warnIfSetDefaultOverrideCalled = false)
        {
            IsExplorerAvailable = isExplorerAvailable;
            // Inputs are copied into new lists and null becomes an empty list, so instances built
            // here always hold non-null lists.
            BoardsWithLayout = new List<string>(boardsWithLayout ?? Enumerable.Empty<string>());
            BoardsWithSchematic = new List<string>(boardsWithSchematic ?? Enumerable.Empty<string>());
            WarnIfSetDefaultOverrideCalled = warnIfSetDefaultOverrideCalled;
        }

        [ProtoMember(1)]
        public readonly bool IsExplorerAvailable;

        [ProtoMember(2)]
        public readonly List<string> BoardsWithLayout;

        [ProtoMember(3)]
        public readonly List<string> BoardsWithSchematic;
        
        [ProtoMember(4)]               
        public readonly bool WarnIfSetDefaultOverrideCalled;

        /// <summary>
        /// Gives the serializer a parameterless constructor that starts from false flags and empty
        /// lists.
        /// </summary>
        private CircuitConfiguration() :
            this(false, null, null)
        {
        }
    }
}
