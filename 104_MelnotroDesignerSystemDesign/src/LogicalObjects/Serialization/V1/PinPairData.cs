/*
 * Saves and restores a pair of pins as the numeric ids of its two pins, either of which may be
 * absent. Loading needs a lookup from pin id to pin supplied by the caller, so the pins must
 * already exist before the pair is rebuilt.
 */
namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
    using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
    using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Nets;
    using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
    using System;

    /// <summary>
    /// Represents serialization-friendly stub for <see cref="PinPair"/>.
    /// </summary>
    [LogicalItemTypeSerialization("PinPair")]
    internal class PinPairData : BaseNetData
    {
        #region Properties

        public int? Pin1 { get; set; }
        public int? Pin2 { get; set; }
        #endregion

        #region Conversions

        internal static PinPairData FromObject(PinPair obj)
        {
            var result = new PinPairData();
            result.GetDataFromObject(obj);
            return result;
        }

        /// <summary>
        /// Overrides the base net conversion, so a caller working with a BaseNetData gets a PinPair
        /// back.
        /// </summary>
        internal override BaseNet ToObject(Func<int, Pin> getPin)
        {
            var result = new PinPair(this.Id);
            this.SetDataToObject(result, getPin);
            return result;
        }

        #endregion

        #region Data operations

        protected void GetDataFromObject(PinPair obj)
        {
            base.GetDataFromObject(obj);
            // A missing pin is stored as null instead of failing.
            this.Pin1 = obj.Pin1?.Id;
            this.Pin2 = obj.Pin2?.Id;
        }

        protected void SetDataToObject(PinPair obj, Func<int, Pin> getPin)
        {
            // The inherited one-argument overload restores the base net data first.
            this.SetDataToObject(obj);
            // For example, Pin1 = 12 and Pin2 = null give a pair whose first pin is getPin(12) and
            // whose second is null; getPin is not called for the null side.
            obj.Pin1 = this.Pin1.HasValue ? getPin(this.Pin1.Value) : null;
            obj.Pin2 = this.Pin2.HasValue ? getPin(this.Pin2.Value) : null;
        }
        #endregion
    }
}
