/*
 * Serialization shape for a direct connection, tagged with the name DirectConnection. FromObject
 * fills it from a DirectConnection. ToObject creates a new DirectConnection with the stored Id and
 * hands it, with the document, to the simple connection mapping.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1.Connections
{
    [LogicalItemTypeSerialization("DirectConnection")]
    internal class DirectConnectionData : SimpleConnectionData
    {
        internal static DirectConnectionData FromObject(DirectConnection obj)
        {
            DirectConnectionData data = new DirectConnectionData();
            data.GetDataFromObject(obj);

            return data;
        }

        internal override LogicalConnection ToObject(LogicalDocument document)
        {
            DirectConnection obj = new DirectConnection(Id);
            SetDataToObject(obj, document);

            return obj;
        }

        /// <summary>
        /// Holds no extra fields, so both overloads only forward to SimpleConnectionData using the
        /// more specific parameter type.
        /// </summary>
        protected void GetDataFromObject(DirectConnection obj)
        {
            base.GetDataFromObject(obj);
        }

        protected void SetDataToObject(DirectConnection obj, LogicalDocument document)
        {
            base.SetDataToObject(obj, document);
        }
    }
}
