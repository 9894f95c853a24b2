using System;
using System.Collections.Generic;
using Melnotro.BOM.ExpressionEvaluator;

namespace Melnotro.BOM.Filtering
{
  public static class ConvertFilter
  {
    public static ExpressionEvaluator.AbstractExpression FromStringToExpression(string filterString)
    {
      // An empty or blank filter means no filter and gives null, not a parse error.
      if (string.IsNullOrWhiteSpace(filterString))
        return null;
      var evaluator = new BomFilterEvaluator();
      return evaluator.ConvertExpression(filterString, new ExpressionEvaluator.StringExpressionSerializer(evaluator));
    }

    public static string FromExpressionToString(ExpressionEvaluator.AbstractExpression filterExpression)
    {
      // Null means no filter and gives an empty string, the reverse of FromStringToExpression.
      if (filterExpression == null)
        return String.Empty;
      var evaluator = new BomFilterEvaluator();
      return evaluator.ConvertExpression(filterExpression, new ExpressionEvaluator.StringExpressionSerializer(evaluator));
    }

    #region old serializer
    /// <summary>
    /// Converts string in old format to expression.
    /// </summary>
    public static ExpressionEvaluator.AbstractExpression FromStringToExpressionV1(string filterString, List<KeyValuePair<string, string>> propertyIdNameCollection = null)
    {
      if (string.IsNullOrWhiteSpace(filterString))
        return null;
      var eval = new BomFilterEvaluator();
      // The optional list of id and name pairs is passed through to the old-format serializer
      // unchanged.
      return eval.ConvertExpression(filterString, new StringFilterSerializerV1(eval, propertyIdNameCollection));
    }

    /// <summary>
    /// Converts expression to string in old format.
    /// </summary>
    public static string FromExpressionToStringV1(ExpressionEvaluator.AbstractExpression filterExpression, List<KeyValuePair<string, string>> propertyIdNameCollection = null)
    {
      if (filterExpression == null)
        return String.Empty;
      var eval = new BomFilterEvaluator();
      return eval.ConvertExpression(filterExpression, new StringFilterSerializerV1(eval, propertyIdNameCollection));
    }

    /// <summary>
    /// Converts from filter string in old format to filter string in new format.
    /// </summary>
    /// <param name="filterString">Filter string in old format.</param>
    /// <returns>Filter string in new format.</returns>
    public static string FromFilterStringV1(string filterString, List<KeyValuePair<string, string>> propertyIdNameCollection = null)
    {
      // Both halves pass blank and null through, so a blank old filter gives an empty new one.
      return FromExpressionToString(FromStringToExpressionV1(filterString, propertyIdNameCollection));
    }

    /// <summary>
    /// Converts filter string in new format to filter string in old format.
    /// </summary>
    /// <param name="filterString">Filter string in new format.</param>
    /// <returns>Filter string in old format.</returns>
    public static string ToFilterStringV1(string filterString, List<KeyValuePair<string, string>> propertyIdNameCollection = null)
    {
      return FromExpressionToStringV1(FromStringToExpression(filterString), propertyIdNameCollection);
    }
    #endregion
  }
}
