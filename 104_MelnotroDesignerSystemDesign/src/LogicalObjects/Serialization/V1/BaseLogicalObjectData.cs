/*
 * Holds the identifier that every logical-object data stub shares. Derived stubs call these
 * helpers first when they copy data out of a live object or back into one.
 */
namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
    using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

    /// <summary>
    /// Represents base serialization-friendly stub for <see cref="BaseLogicalObject"/>.
    /// </summary>
    [LogicalItemTypeSerialization("LogicalObject")]
    internal abstract class BaseLogicalObjectData
    {
        #region Properties

        public int Id { get; set; }
        #endregion

        #region Data operations

        protected void GetDataFromObject(BaseLogicalObject obj)
        {
            this.Id = obj.Id;
        }

        /// <summary>
        /// The id is not assigned here because each derived ToObject shown passes it to the
        /// object's constructor instead.
        /// </summary>
        protected void SetDataToObject(BaseLogicalObject obj)
        {
        }
        #endregion
    }
}
