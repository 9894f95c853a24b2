/*
 * Serialization shape for a wire group connection, tagged with the name WireGroupConnection.
 * FromObject fills it from a WireGroupConnection. ToObject creates a new WireGroupConnection with
 * the stored Id and hands it, with the document, to the simple connection mapping.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1.Connections
{
    [LogicalItemTypeSerialization("WireGroupConnection")]
    internal class WireGroupConnectionData : SimpleConnectionData
    {
        internal static WireGroupConnectionData FromObject(WireGroupConnection obj)
        {
            WireGroupConnectionData data = new WireGroupConnectionData();
            data.GetDataFromObject(obj);

            return data;
        }

        internal override LogicalConnection ToObject(LogicalDocument document)
        {
            WireGroupConnection obj = new WireGroupConnection(Id);
            SetDataToObject(obj, document);

            return obj;
        }

        /// <summary>
        /// Holds no extra fields, so both overloads only forward to SimpleConnectionData using the
        /// more specific parameter type.
        /// </summary>
        protected void GetDataFromObject(WireGroupConnection obj)
        {
            base.GetDataFromObject(obj);
        }

        protected void SetDataToObject(WireGroupConnection obj, LogicalDocument document)
        {
            base.SetDataToObject(obj, document);
        }
    }
}
