/*
 * Abstract serialization shape shared by all connection data types, adding a designator on top of
 * the parametrized object data. FromObject dispatches on the runtime type of a LogicalConnection
 * to the matching data class, and each subclass implements ToObject to rebuild its concrete
 * connection.
 */
using System;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1.Connections
{
    [LogicalItemTypeSerialization("LogicalConnection")]
    internal abstract class LogicalConnectionData : ParametrizedObjectData
    {
        public string Designator { get; set; }

        /// <summary>
        /// Tries the five known connection types in turn; an object of any other type reaches the
        /// end and throws NotImplementedException naming its runtime type.
        /// </summary>
        internal static LogicalConnectionData FromObject(LogicalConnection obj)
        {
            DirectConnection direct = obj as DirectConnection;
            if (direct != null)
            {
                return DirectConnectionData.FromObject(direct);
            }
            WireConnection wire = obj as WireConnection;
            if (wire != null)
            {
                return WireConnectionData.FromObject(wire);
            }
            WireGroupConnection wireGroup = obj as WireGroupConnection;
            if (wireGroup != null)
            {
                return WireGroupConnectionData.FromObject(wireGroup);
            }
            CableConnection cable = obj as CableConnection;
            if (cable != null)
            {
                return CableConnectionData.FromObject(cable);
            }
            HarnessConnection harness = obj as HarnessConnection;
            if (harness != null)
            {
                return HarnessConnectionData.FromObject(harness);
            }
            throw new NotImplementedException(string.Format("{0} for {1}.", nameof(FromObject), obj.GetType()));
        }

        /// <summary>
        /// The document is passed down for resolving references that lie outside the connection, as
        /// the compound mapping does for entries.
        /// </summary>
        internal abstract LogicalConnection ToObject(LogicalDocument document);

        protected void GetDataFromObject(LogicalConnection obj)
        {
            base.GetDataFromObject(obj);

            Designator = obj.Designator;
        }

        /// <summary>
        /// Applies the inherited parametrized data first, then the designator.
        /// </summary>
        protected void SetDataToObject(LogicalConnection obj)
        {
            base.SetDataToObject(obj);

            obj.Designator = Designator;
        }
    }
}
