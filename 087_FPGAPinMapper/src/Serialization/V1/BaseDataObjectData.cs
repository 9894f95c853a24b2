/*
 * Base classes for the serializable data objects. Each data class overrides GetDataFromObject to
 * copy values out of a model object and SetDataToObject to write them back, calling the base first
 * so that fields of parent classes are handled too.
 */
using FPGA.PinMapper.PinInfoDataStorage;
using FPGA.PinMapper.Serialization.Binders;

namespace FPGA.PinMapper.Serialization.V1
{
    [DataObjectTypeSerialization("IdentifiableObject")]
    internal abstract class IdentifiableObjectData<T> : BaseDataObjectData<T> where T : IdentifiableObject
    {
        public int Id { get; set; }

        protected override void GetDataFromObject(T obj)
        {
            base.GetDataFromObject(obj);
            Id = obj.Id;
        }

        protected override void SetDataToObject(T obj)
        {
            base.SetDataToObject(obj);
        }
    }

    [DataObjectTypeSerialization("DataObject")]
    internal abstract class BaseDataObjectData<T> where T : BaseDataObject
    {
        protected virtual void GetDataFromObject(T obj)
        {
        }

        protected virtual void SetDataToObject(T obj)
        {
        }
    }
}
