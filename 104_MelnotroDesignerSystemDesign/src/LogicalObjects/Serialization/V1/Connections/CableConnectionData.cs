/*
 * Serialization shape for a cable connection, tagged with the name CableConnection. FromObject
 * captures a CableConnection through the compound connection mapping. ToObject rebuilds one with
 * the stored Id and uses the document to resolve entries outside the connection.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1.Connections
{
    [LogicalItemTypeSerialization("CableConnection")]
    internal class CableConnectionData : CompoundConnectionData
    {
        internal static CableConnectionData FromObject(CableConnection obj)
        {
            CableConnectionData data = new CableConnectionData();
            data.GetDataFromObject(obj);

            return data;
        }

        internal override LogicalConnection ToObject(LogicalDocument document)
        {
            CableConnection obj = new CableConnection(Id);
            SetDataToObject(obj, document);

            return obj;
        }

        /// <summary>
        /// Adds no fields of its own; FromObject picks this overload for its CableConnection
        /// argument, and it forwards to the compound mapping.
        /// </summary>
        protected void GetDataFromObject(CableConnection obj)
        {
            base.GetDataFromObject(obj);
        }

        protected void SetDataToObject(CableConnection obj, LogicalDocument document)
        {
            base.SetDataToObject(obj, document);
        }
    }
}
