/*
 * Exception for expression parse errors; the message adds the expression and the zero-based
 * position, shown one-based.
 */
using System;

namespace Melnotro.BOM.ExpressionEvaluator
{
  public class ExpressionParserException : Exception
  {
    public ExpressionParserException(string message, string expression, int position)
      : base(string.Format("{0} (expression: {1}, position: {2}).", message, expression, position + 1))
    {
    }
  }
}
