/*
 * Saves and restores a functional block. The id and parameters go through the base stubs, and the
 * designator, title and source strings are copied in both directions. FromObject fills a new stub
 * from a live block; ToObject builds a block with the stored id and then copies the rest onto it.
 */
namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
    using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

    /// <summary>
    /// Represents serialization-friendly stub for <see cref="FunctionalBlock"/>.
    /// </summary>
    [LogicalItemTypeSerialization("FunctionalBlock")]
    internal class FunctionalBlockData : ParametrizedObjectData
    {
        #region Properties

        public string Designator { get; set; }
        public string Title { get; set; }
        public string Source { get; set; }
        #endregion

        #region Conversions

        internal static FunctionalBlockData FromObject(FunctionalBlock obj)
        {
            var result = new FunctionalBlockData();
            result.GetDataFromObject(obj);
            return result;
        }

        internal FunctionalBlock ToObject()
        {
            // The id is fixed at construction because the base restore step does not set it.
            var result = new FunctionalBlock(this.Id);
            this.SetDataToObject(result);
            return result;
        }

        #endregion

        #region Data operations

        protected void GetDataFromObject(FunctionalBlock obj)
        {
            // The base call captures the id and the parameter list before the block's own strings
            // are read.
            base.GetDataFromObject(obj);
            this.Designator = obj.Designator;
            this.Title = obj.Title;
            this.Source = obj.Source;
        }

        protected void SetDataToObject(FunctionalBlock obj)
        {
            // The base call adds back the stored parameters. Null strings come back as null.
            base.SetDataToObject(obj);
            obj.Designator = this.Designator;
            obj.Title = this.Title;
            obj.Source = this.Source;
        }
        #endregion
    }
}
