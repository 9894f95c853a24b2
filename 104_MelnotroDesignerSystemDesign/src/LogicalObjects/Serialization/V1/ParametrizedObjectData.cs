/*
 * Adds a parameter list to the base id, for stubs whose live object carries parameters. Saving
 * converts each parameter to its stub. Restoring turns each stub back into a parameter and adds
 * the whole set to the object in one call.
 */
namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
    using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
    using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
    using System.Linq;

    /// <summary>
    /// Represents serialization-friendly stub for <see cref="ParametrizedObject"/>.
    /// </summary>
    [LogicalItemTypeSerialization("ParametrizedObject")]
    internal abstract class ParametrizedObjectData : BaseLogicalObjectData
    {
        #region Properties

        public ParameterData[] Parameters { get; set; }
        #endregion

        #region Data operations

        protected void GetDataFromObject(ParametrizedObject obj)
        {
            base.GetDataFromObject(obj);
            // Parameters are kept in the order the object enumerates them.
            this.Parameters = obj.Parameters.Select(p => ParameterData.FromObject(p)).ToArray();
        }

        protected void SetDataToObject(ParametrizedObject obj)
        {
            base.SetDataToObject(obj);
            // A null array, as when the field was absent from the stored form, adds no parameters.
            if (this.Parameters != null)
            {
                obj.AddRange(this.Parameters.Select(p => p.ToObject()));
            }
        }
        #endregion
    }
}
