using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Transforms
{
    /// <summary>
    /// A simple extension of BOM logic.
    /// </summary>
    /// <example>
    /// Filtering by specific criteria or adding parameters of specific kind.
    /// </example>
    public interface IBomSchemaTransform
    {
        /// <summary>
        /// Takes schema as an argument and returns either its modified copy, or itself with some changes applied.
        /// </summary>
        /// <param name="schema">A BOM doc.</param>
        /// <returns>Transformed BOM doc as a result of applied transformation.</returns>
        IBomSchema TransformSchema(IBomSchema schema);
       }

}
