/*
 * Serialization shape for a wire connection, tagged with the name WireConnection. FromObject fills
 * it from a WireConnection. ToObject creates a new WireConnection with the stored Id and hands it,
 * with the document, to the simple connection mapping.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1.Connections
{
    [LogicalItemTypeSerialization("WireConnection")]
    internal class WireConnectionData : SimpleConnectionData
    {
        internal static WireConnectionData FromObject(WireConnection obj)
        {
            WireConnectionData data = new WireConnectionData();
            data.GetDataFromObject(obj);

            return data;
        }

        internal override LogicalConnection ToObject(LogicalDocument document)
        {
            WireConnection obj = new WireConnection(Id);
            SetDataToObject(obj, document);

            return obj;
        }

        /// <summary>
        /// Holds no extra fields, so both overloads only forward to SimpleConnectionData using the
        /// more specific parameter type.
        /// </summary>
        protected void GetDataFromObject(WireConnection obj)
        {
            base.GetDataFromObject(obj);
        }

        protected void SetDataToObject(WireConnection obj, LogicalDocument document)
        {
            base.SetDataToObject(obj, document);
        }
    }
}
