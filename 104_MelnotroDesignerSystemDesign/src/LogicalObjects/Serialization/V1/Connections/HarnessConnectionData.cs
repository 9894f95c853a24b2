/*
 * Serialization shape for a harness connection, tagged with the name HarnessConnection. FromObject
 * captures a HarnessConnection through the compound connection mapping. ToObject rebuilds one with
 * the stored Id and uses the document to resolve entries outside the connection.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1.Connections
{
    [LogicalItemTypeSerialization("HarnessConnection")]
    internal class HarnessConnectionData : CompoundConnectionData
    {
        internal static HarnessConnectionData FromObject(HarnessConnection obj)
        {
            HarnessConnectionData data = new HarnessConnectionData();
            data.GetDataFromObject(obj);

            return data;
        }

        internal override LogicalConnection ToObject(LogicalDocument document)
        {
            HarnessConnection obj = new HarnessConnection(Id);
            SetDataToObject(obj, document);

            return obj;
        }

        /// <summary>
        /// Adds no fields of its own; FromObject picks this overload for its HarnessConnection
        /// argument, and it forwards to the compound mapping.
        /// </summary>
        protected void GetDataFromObject(HarnessConnection obj)
        {
            base.GetDataFromObject(obj);
        }

        protected void SetDataToObject(HarnessConnection obj, LogicalDocument document)
        {
            base.SetDataToObject(obj, document);
        }
    }
}
