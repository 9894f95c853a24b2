using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Transforms
{
    /// <summary>
    /// A simple extension of BOM line.
    /// </summary>
    /// <example>
    /// Differential pair grouping or assembly grouping.
    /// </example>
    public interface IBomComponentTransform
    {
        /// <summary>
        /// Takes component as an argument and returns either its modified copy, or itself with some changes applied.
        /// </summary>
        /// <param name="component">A BOM line "component".</param>
        /// <returns>Transformed line as a result of applied transformation.</returns>
        IBomComponent TransformComponent(IBomComponent component);
   }

}
