/*
 * Serializable root of a PinInfoDocument: its unique id plus an array of ComponentInfoData.
 * ToObject creates an empty document and fills it, passing the new document to each component so
 * that each one is built against its owner.
 */
using System.Linq;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.Serialization.Binders;

namespace FPGA.PinMapper.Serialization.V1
{
    [DataObjectTypeSerialization("PinInfoDocument")]
    internal class PinInfoDocumentData : BaseDataObjectData<PinInfoDocument>
    {
        public string UniqueId { get; set; }

        public ComponentInfoData[] ComponentInfos { get; set; }

        internal static PinInfoDocumentData FromObject(PinInfoDocument obj)
        {
            var data = new PinInfoDocumentData();
            data.GetDataFromObject(obj);
            return data;
        }

        internal PinInfoDocument ToObject()
        {
            var obj = new PinInfoDocument();
            this.SetDataToObject(obj);

            return obj;
        }

        protected override void GetDataFromObject(PinInfoDocument obj)
        {
            base.GetDataFromObject(obj);

            UniqueId = obj.UniqueId;
            // The model's ComponentInfos must not be null; the array keeps the components in their
            // enumeration order.
            ComponentInfos = obj.ComponentInfos.Select(c => ComponentInfoData.FromObject(c)).ToArray();
        }

        protected override void SetDataToObject(PinInfoDocument obj)
        {
            base.SetDataToObject(obj);

            obj.UniqueId = UniqueId;

            // A document stored without a component array loads with no components rather than
            // failing.
            if (ComponentInfos != null)
            {
                // ToArray builds every component before the first AddComponentInfo call.
                foreach (var data in ComponentInfos.Select(c => c.ToObject(obj)).ToArray())
                    obj.AddComponentInfo(data);
            }
        }
    }
}
