using Melnotro.BOM.ExpressionEvaluator;
using Melnotro.BOM.ExpressionEvaluator.Functions;
using Melnotro.BOM.Schema;
using Melnotro.Dxp.Classes;
using Melnotro.Dxp.Interfaces;

namespace Melnotro.BOM.Filtering
{
  public sealed class BomFilterEvaluator : AbstractFilterEvaluator
  {
    /// <summary>
    /// Gets the constant expression.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>Constant expression.</returns>
    public override ConstantExpression GetConstantExpression(object value)
    {
      // Reference-type values become strings, so constants are compared as text; value types are
      // kept as they are.
      if (!value.GetType().IsValueType)
        value = value.ToString();
      return new ConstantExpression(value);
    }

    /// <summary>
    /// Gets the property value.
    /// </summary>
    /// <param name="name">Name of the property.</param>
    /// <param name="context">The context.</param>
    /// <returns>Value.</returns>
    protected override object GetPropertyValue(string name, object context)
    {
      if (context == null)
        return null;

      // The context must be an IBomComponent; a missing parameter gives null instead of an
      // exception.
      var bomComponent = (IBomComponent)context;
      IBomParameter param;
      bomComponent.Parameters.TryGet(name, out param);

      return param?.Value;
    }
  }
}
