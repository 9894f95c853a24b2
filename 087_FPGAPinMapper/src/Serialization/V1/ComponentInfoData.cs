/*
 * Serializable form of a ComponentInfo, holding its Key and its pin table. FromObject copies from
 * the model, and ToObject builds a new ComponentInfo attached to the given owning document and
 * then restores the pin table.
 */
using FPGA.PinMapper.Infrastructure;
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.Serialization.Binders;

namespace FPGA.PinMapper.Serialization.V1
{
    [DataObjectTypeSerialization("ComponentInfo")]
    internal class ComponentInfoData : BaseDataObjectData<PinInfoDataStorage.ComponentInfo>
    {
        public string Key { get; set; }

        public PinTableData PinTable { get; set; }

        internal static ComponentInfoData FromObject(PinInfoDataStorage.ComponentInfo obj)
        {
            var data = new ComponentInfoData();
            data.GetDataFromObject(obj);
            return data;
        }

        internal PinInfoDataStorage.ComponentInfo ToObject(PinInfoDocument document)
        {
            // The key goes to the constructor rather than being set afterwards, so SetDataToObject
            // only has to handle the pin table.
            var obj = new PinInfoDataStorage.ComponentInfo(document, this.Key);
            this.SetDataToObject(obj);

            return obj;
        }

        protected override void GetDataFromObject(PinInfoDataStorage.ComponentInfo obj)
        {
            base.GetDataFromObject(obj);
            Key = obj.Key;

            // A missing pin table stays null in both directions, and the shared settings omit the
            // null property from the JSON.
            PinTable = obj.PinTable != null ? PinTableData.FromObject(obj.PinTable) : null;
        }

        protected override void SetDataToObject(PinInfoDataStorage.ComponentInfo obj)
        {
            base.SetDataToObject(obj);
            obj.PinTable = PinTable?.ToObject();
        }
    }
}
