/*
 * Pairs an expression referring to a circuit item with the file location it came from, as an
 * immutable value.
 */
using System.CodeDom;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Compilation.Parser
{
    internal struct CircuitItemRef
    {
        public readonly CodeExpression Ref;
        public readonly FileLocation Location;

        public CircuitItemRef(CodeExpression itemRef, FileLocation location)
        {
            Ref = itemRef;
            Location = location;
        }
    }
}
