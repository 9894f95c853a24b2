/*
 * Saves and restores a pin: its id and parameters through the base stubs, plus the PinId, name and
 * number strings. The string PinId is separate from the numeric Id. Pin pairs and entries
 * connections use the numeric Id to refer back to a pin.
 */
namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
    using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
    using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

    /// <summary>
    /// Represents serialization-friendly stub for <see cref="Pin"/>.
    /// </summary>
    [LogicalItemTypeSerialization("Pin")]
    internal class PinData : ParametrizedObjectData
    {
        #region Properties

        public string PinId { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
        #endregion

        #region Conversions

        internal static PinData FromObject(Pin obj)
        {
            var result = new PinData();
            result.GetDataFromObject(obj);
            return result;
        }

        internal Pin ToObject()
        {
            // The numeric id is set through the constructor, so references by id from other stubs
            // match after loading.
            var result = new Pin(this.Id);
            this.SetDataToObject(result);
            return result;
        }

        #endregion

        #region Data operations

        protected void GetDataFromObject(Pin obj)
        {
            // The base call captures the numeric id and the parameters first.
            base.GetDataFromObject(obj);
            this.PinId = obj.PinId;
            this.Name = obj.Name;
            this.Number = obj.Number;
        }

        protected void SetDataToObject(Pin obj)
        {
            base.SetDataToObject(obj);
            // All three strings are copied back as stored, null included.
            obj.PinId = this.PinId;
            obj.Name = this.Name;
            obj.Number = this.Number;
        }
        #endregion
    }
}
