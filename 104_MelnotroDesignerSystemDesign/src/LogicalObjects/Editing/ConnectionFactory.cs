/*
 * Maps each supported TSdConnectionType to its LogicalConnection subclass and builds an instance
 * by reflection, passing a freshly generated id to the class's constructor.
 */
using RT_SystemDesign.ECO;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using System;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Editing
{
    internal static class ConnectionFactory
    {
        internal static Type GetConnectionObjectClass(TSdConnectionType connectionType)
        {
            switch (connectionType)
            {
                case TSdConnectionType.CT_Direct:
                    return typeof(DirectConnection);
                case TSdConnectionType.CT_Wire:
                    return typeof(WireConnection);
                case TSdConnectionType.CT_WireGroup:
                    return typeof(WireGroupConnection);
                case TSdConnectionType.CT_Cable:
                    return typeof(CableConnection);
                case TSdConnectionType.CT_Harness:
                    return typeof(HarnessConnection);
                default:
                    // Any other connection type fails here, and so does CreateObject for it.
                    throw new NotImplementedException("GetConnectionObjectClass");
            }
        }
        internal static LogicalConnection CreateObject(TSdConnectionType connectionType, Func<int> getId)
        {
            var type = GetConnectionObjectClass(connectionType);
            var ct = new[] { typeof(int) };
            // GetConstructor looks for a public constructor taking a single int; getId is called
            // only after the type is resolved, so an unsupported type consumes no id.
            var conObject = (LogicalConnection)type.GetConstructor(ct).Invoke(new object[] { getId() });
            return conObject;
        }
    }
}
