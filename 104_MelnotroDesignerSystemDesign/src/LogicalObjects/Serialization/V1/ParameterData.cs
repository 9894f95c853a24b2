/*
 * Saves and restores one parameter: its id plus a name and value string. FromObject copies the two
 * strings out of a live parameter. ToObject creates a parameter with the stored id and copies them
 * back.
 */
namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
    using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

    /// <summary>
    /// Represents serialization-friendly stub for <see cref="Parameter"/>.
    /// </summary>
    [LogicalItemTypeSerialization("Parameter")]
    internal class ParameterData : BaseLogicalObjectData
    {
        #region Properties

        public string Name { get; set; }
        public string Value { get; set; }
        #endregion

        #region Conversions

        internal static ParameterData FromObject(Parameter obj)
        {
            var result = new ParameterData();
            result.GetDataFromObject(obj);
            return result;
        }

        internal Parameter ToObject()
        {
            // The id goes in through the constructor, since the base restore step assigns nothing.
            var result = new Parameter(this.Id);
            this.SetDataToObject(result);
            return result;
        }

        #endregion

        #region Data operations

        internal void GetDataFromObject(Parameter obj)
        {
            base.GetDataFromObject(obj);
            // A null name or value is stored as null and restored as null.
            this.Name = obj.Name;
            this.Value = obj.Value;
        }

        internal void SetDataToObject(Parameter obj)
        {
            base.SetDataToObject(obj);
            // Name and value are set after the base step; the base step assigns nothing, so the
            // order does not matter.
            obj.Name = this.Name;
            obj.Value = this.Value;
        }
        #endregion
    }
}
