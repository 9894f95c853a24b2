/*
 * Converts conflict objects to and from flat data records, storing references to other logical
 * objects as integer ids and turning those ids back into objects through a lookup the caller
 * supplies on load. Writing goes through the static FromObject dispatcher, which picks the
 * concrete record for the conflict type. Reading goes through the abstract ToObject, which each
 * concrete record implements by creating the conflict with its saved Id and then filling it, base
 * class first.
 */
using System;
using System.Linq;
using Melnotro.Designer.SystemDesign.Eco.ConflictManage;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1.ConflictManage
{
    [LogicalItemTypeSerialization("Conflict")]
    internal abstract class ConflictBaseData : BaseLogicalObjectData
    {
        public bool IsResolved { get; set; }
        public int[] RelatedObjects { get; set; }

        /// <summary>
        /// Only ConflictPinNetName is handled. Any other conflict type throws
        /// NotImplementedException, and a null argument fails the type test and then throws
        /// NullReferenceException at GetType.
        /// </summary>
        internal static ConflictBaseData FromObject(ConflictBase obj)
        {
            if (obj is ConflictPinNetName)
                return ConflictPinNetNameData.FromObject((ConflictPinNetName)obj);

            throw new NotImplementedException($"{nameof(FromObject)} for {obj.GetType()}.");
        }

        protected void GetDataFromObject(ConflictBase obj)
        {
            base.GetDataFromObject(obj);
            this.IsResolved = obj.IsResolved;
            // Related objects are stored by Id only, so loading needs a lookup that can return
            // each of them.
            this.RelatedObjects = obj.RelatedObjects.Select(item => item.Id).ToArray();
        }

        internal abstract ConflictBase ToObject(Func<int, BaseLogicalObject> getObject);

        protected void SetDataToObject(ConflictBase obj, Func<int, BaseLogicalObject> getObject)
        {
            SetDataToObject(obj);
            obj.IsResolved = IsResolved;
            // A null id array passes null to AddRelatedObjects; otherwise each id is resolved
            // through getObject as the sequence is enumerated.
            obj.AddRelatedObjects(this.RelatedObjects?.Select(id => getObject(id)));
        }
    }

    [LogicalItemTypeSerialization("ConflictPinNetName")]
    internal class ConflictPinNetNameData : ConflictBaseData
    {
        public int Object { get; set; }

        public string OldValue { get; set; }

        internal static ConflictPinNetNameData FromObject(ConflictPinNetName obj)
        {
            var dto = new ConflictPinNetNameData();
            // The call binds to the ConflictPinNetName overload, which chains to the base
            // overload, so both the shared fields and the pin fields are copied.
            dto.GetDataFromObject(obj);
            return dto;
        }

        internal override ConflictBase ToObject(Func<int, BaseLogicalObject> getObject)
        {
            var obj = new ConflictPinNetName(Id);
            SetDataToObject(obj, getObject);
            return obj;
        }

        protected void GetDataFromObject(ConflictPinNetName obj)
        {
            base.GetDataFromObject(obj);
            this.Object = obj.Obj.Id;
            this.OldValue = obj.OldValue;
        }

        protected void SetDataToObject(ConflictPinNetName obj, Func<int, BaseLogicalObject> getObject)
        {
            base.SetDataToObject(obj, getObject);
            // The looked-up object is cast to Pin, so an id that resolves to any other kind of
            // object throws InvalidCastException.
            obj.Obj = (Pin)getObject(Object);
            obj.OldValue = OldValue;
        }
    }
}
