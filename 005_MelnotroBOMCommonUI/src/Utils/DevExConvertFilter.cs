/*
 * Converts filters both ways between the BOM filter string syntax and DevExpress criteria trees.
 * Each conversion goes through a fresh BomFilterEvaluator, with a string serializer on one side
 * and the criteria serializer on the other.
 */
using Melnotro.BOM.ExpressionEvaluator;
using Melnotro.BOM.Filtering;

using DevExpress.Data.Filtering;

namespace Melnotro.BOM.Common.UI.Utils
{
    public static class DevExConvertFilter
    {
        public static CriteriaOperator FromStringToCriteria(this string filterString)
        {
            // Blank or whitespace-only input yields a null criteria rather than an empty tree, so
            // null means no filter.
            if (string.IsNullOrWhiteSpace(filterString))
                return null;
            var evaluator = new BomFilterEvaluator();
            // The order of the two serializers sets the direction: the string serializer reads the
            // input and the criteria serializer produces the result. TryMakeValid treats any
            // exception raised here as an unsupported filter.
            var result = evaluator.ConvertExpression(filterString,
                                                     new StringExpressionSerializer(evaluator),
                                                     new FilterCriteriaExpressionSerializer(evaluator));
            return result;
        }

        public static string FromCriteriaToString(this CriteriaOperator filterCriteria)
        {
            // A null criteria maps to an empty string, mirroring the blank-input case of the other
            // direction.
            if (ReferenceEquals(filterCriteria, null))
                return string.Empty;

            var evaluator = new BomFilterEvaluator();
            var result = evaluator.ConvertExpression(filterCriteria,
                                                     new FilterCriteriaExpressionSerializer(evaluator),
                                                     new StringExpressionSerializer(evaluator));
            return result;
        }
    }
}
