using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Text;

namespace Melnotro.BOM.ExpressionEvaluator
{
  /// <summary>
  /// Parses expression string or converts it from/to another format.
  /// Restores expression with expression evaluator, that can be used to translate expression.
  /// The serializer cannot be used from several threads.
  /// </summary>
  public sealed class StringExpressionSerializer : AbstractExpressionSerializer<string>
  {
    /// <summary>
    /// Messages used for all parsing and restoring errors.
    /// </summary>
    private static class ParserError
    {
      public const string WrongArity = "Wrong operator arity (for example binary operator is used as unary)";
      public const string UnknownOperator = "Unknown operator";
      public const string UnknownFunction = "Unknown function";
      public const string ExpressionExpected = "Expression expected";
      public const string WrongParamCount = "Wrong quantity of parameters in function";
      public const string OperatorExpected = "Operator expected";
      public const string FunctionParamsExpected = "Function parameters expected";
      public const string QuoteInNonQuotedExpr = "You may not use the quotation mark symbols in an expression that is not enclosed by quotation marks itself";
      public const string ClosingQuoteExpected = "Closing quotation mark is expected";
      public const string InvalidPropertyName = "Invalid symbol in property name";
    }

    #region Possible parser states
    private enum ParserState
    {
      ExpressionExpected,
      Expression,
      OperatorExpected,
      Operator,
      FunctionParamsExpected,
      Property
    }
    #endregion


    /// <summary>
    /// Expression.
    /// </summary>
    private string expression;

    /// <summary>
    /// Position in the expression. Passed in parameter and returned with result.
    /// </summary>
    private int position;

    /// <summary>
    /// Function name.
    /// </summary>
    private string functionName;

    /// <summary>
    /// Set of allowed operator symbols.
    /// </summary>
    private ISet<char> operSymbols;

    /// <summary>
    /// Operator arity (unary/binary).
    /// </summary>
    private OperatorArity operArity;

    /// <summary>
    /// Parser state.
    /// </summary>
    private ParserState state;

    /// <summary>
    /// Function parameters.
    /// </summary>
    private List<AbstractExpression> functionParams = new List<AbstractExpression>();

    /// <summary>
    /// Left-side expression (for binary operators).
    /// </summary>
    private AbstractExpression expr1;

    /// <summary>
    /// Left-side expression or right-side expression (for three-argument expressions).
    /// </summary>
    private AbstractExpression expr2;

    /// <summary>
    /// Right-side expression (for three-argument expressions).
    /// </summary>
    private AbstractExpression expr3;

    /// <summary>
    /// Left-side operator (for binary operators).
    /// </summary>
    private string oper1;

    /// <summary>
    /// Right-side operator (for binary operators).
    /// </summary>
    private string oper2;

    /// <summary>
    /// Looser operators with their left-side expressions, held until their right side is complete.
    /// </summary>
    private Stack<KeyValuePair<string, AbstractExpression>> heldOpers = new Stack<KeyValuePair<string, AbstractExpression>>();

    /// <summary>
    /// Unary operator.
    /// </summary>
    private string unaryOper;

    /// <summary>
    /// Function name.
    /// </summary>
    private string funcName;

    /// <summary>
    /// Token.
    /// </summary>
    private StringBuilder token = new StringBuilder();

    /// <summary>
    /// Flag of deserialization stop.
    /// </summary>
    private bool stopParse;

    /// <summary>
    /// Flag of quotation start.
    /// </summary>
    private bool quoted;

    /// <summary>
    /// Current quotation symbol.
    /// </summary>
    private char quoteChar;

    /// <summary>
    /// Special flag, that helps to find out if expression exists before operator.
    /// </summary>
    private bool exprExists;

    /// <summary>
    /// Expression evaluator.
    /// </summary>
    private AbstractExpressionEvaluator Evaluator
    {
      get;
    }

    /// <summary>
    /// Dictionary of state handlers.
    /// </summary>
    private Dictionary<ParserState, Action> StateHandlers
    {
      get;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="StringExpressionSerializer"/> class.
    /// </summary>
    /// <param name="evaluator">Expression evaluator.</param>
    public StringExpressionSerializer(AbstractExpressionEvaluator evaluator)
    {
      Evaluator = evaluator;
      StateHandlers = new Dictionary<ParserState, Action>
      {
      [ParserState.ExpressionExpected] = ExpressionExpectedStateHandler,
      [ParserState.Expression] = ExpressionStateHandler,
      [ParserState.OperatorExpected] = OperatorExpectedStateHandler,
      [ParserState.Operator] = OperatorStateHandler,
      [ParserState.FunctionParamsExpected] = FunctionParamsExpectedStateHandler,
      [ParserState.Property] = PropertyStateHandler
      };
    }

    public override string Serialize(AbstractExpression expression)
    {
      return GetStringFromExpression(expression);
    }

    public override AbstractExpression Deserialize(string expression)
    {
      // Every call starts from the beginning of the string on a fresh parser, as nested parses do.
      var start = 0;
      return NewInstance().GetExpressionFromString(expression, ref start);
    }


    /// <summary>
    /// Creates the new instance.
    /// </summary>
    /// <returns>New instance.</returns>
    private StringExpressionSerializer NewInstance()
    {
      Contract.Ensures(Contract.Result<StringExpressionSerializer>() != null);

      // Nested parentheses and function arguments each get a fresh parser so their operator and
      // operand fields do not mix with the outer ones.
      return new StringExpressionSerializer(Evaluator);
    }

    /// <summary>
    /// Gets string from expression.
    /// </summary>
    /// <param name="expression">Expression.</param>
    /// <returns>String.</returns>
    private string GetStringFromExpression(AbstractExpression expression)
    {
      Contract.Requires(expression != null);

      return expression.ToString();
    }

    /// <summary>
    /// Gets expression from string.
    /// </summary>
    private AbstractExpression GetExpressionFromString(string expression, ref int position, string functionName = null)
    {
      this.expression = expression.Trim();
      this.position = position;
      this.functionName = functionName;

      // Each loop turn handles the character at position and then advances it; handlers that step
      // back first (position--) make the next turn see the same character under the new state.
      while ((this.position < this.expression.Length) && (!stopParse))
      {
        ExecuteParserStateHandler();
        this.position++;
      }

      // Runs even when a nested call stops at ')' so pending operators are folded before the
      // result goes back to the caller.
      FinalizeParsing();

      // Hands the index of the character after ')' (or the end) back to a parent parser, which
      // resumes from there.
      position = this.position;
      return expr1;
    }

    #region Parser state handling

    /// <summary>
    /// Executes the parser state handler.
    /// </summary>
    private void ExecuteParserStateHandler()
    {
      StateHandlers[state]();
    }

    /// <summary>
    /// Expression expected state handler.
    /// </summary>
    private void ExpressionExpectedStateHandler()
    {
      var c = expression[position];

      if (c == ' ')
        return;

      if (Consts.OperatorCharSet.Contains(c))
      {
        operArity = OperatorArity.Unary;
        // Steps back so the operator state reads this same symbol as its first character.
        position--;
        state = ParserState.OperatorExpected;
      }

      else if (Consts.QuoteCharSet.Contains(c))
      {
        token.Clear();
        quoteChar = c;
        quoted = true;
        exprExists = true;
        state = ParserState.Expression;
      }

      else if (c == '(')
      {
        // Skips '(' and parses up to the matching ')'; the nested call returns position just past
        // it, and the decrement below cancels the loop's increment.
        position++;
        MergeExpression(NewInstance().GetExpressionFromString(expression, ref position));
        position--;
        // Clearing this after a complete operand lets a following identifier-like word be read as
        // an operator instead of a constant.
        exprExists = false;
        operArity = OperatorArity.Binary;
        state = ParserState.OperatorExpected;
      }

      else if (c == '[')
      {
        token.Clear();
        state = ParserState.Property;
      }

      else
      {
        token.Clear();
        // Steps back so the first identifier character is collected by the expression state.
        position--;
        state = ParserState.Expression;

      }
    }

    /// <summary>
    /// Expression state handler.
    /// </summary>
    private void ExpressionStateHandler()
    {
      var c = expression[position];

      if (Consts.QuoteCharSet.Contains(c))
      {
        if (!quoted)
          throw new ExpressionParserException
            (ParserError.QuoteInNonQuotedExpr, expression, position);

        else
        {
          if (c == quoteChar)
          {
            // A doubled quote character inside a quoted token stands for one literal quote, so
            // "a""b" gives a"b.
            var nextCharIndex = position + 1;
            char nextChar;
            if (nextCharIndex >= expression.Length)
            {
              nextChar = '\0';
            }
            else
            {
              nextChar = expression[nextCharIndex];
            }

            if (nextChar == c)
            {
              token.Append(c);
              // Skips the second quote of the pair, so it does not close the token.
              position++;
            }
            else
            {
              quoted = false;
              MergeExpression(Evaluator.GetConstantExpression(token.ToString(), true));
              exprExists = false;
              operArity = OperatorArity.Binary;
              state = ParserState.OperatorExpected;
            }
          }
          else
          {
            token.Append(c);
          }
        }
      }

      else if (Consts.IdentifierCharSet.Contains(c) || quoted)
      {
        token.Append(c);
        exprExists = true;
      }

      else
      {
        // The current character ends the token and is read again in the next state.
        position--;
        var str = token.ToString();

        // A word naming an operator before any operand is a prefix unary operator; two in a row
        // are rejected.
        if (Evaluator.OperatorExists(str))
        {
          if (!string.IsNullOrEmpty(unaryOper))
            throw new ExpressionParserException(ParserError.ExpressionExpected, expression, position);
          operArity = OperatorArity.Unary;
          unaryOper = str;
          state = ParserState.ExpressionExpected;
        }

        else if (Evaluator.FunctionExists(str))
        {
          funcName = str;
          state = ParserState.FunctionParamsExpected;
        }

        else
        {
          // An empty token means the character could start neither an identifier nor an operand.
          if (!exprExists)
            throw new ExpressionParserException(ParserError.ExpressionExpected, expression, position);

          // An identifier followed directly by '(' that is not a known function is reported at the
          // start of the name.
          if (c == '(')
            throw new ExpressionParserException(ParserError.UnknownFunction, expression, position - token.Length);

          MergeExpression(Evaluator.GetConstantExpression(str, false));
          exprExists = false;
          operArity = OperatorArity.Binary;
          state = ParserState.OperatorExpected;
        }
      }
    }

    /// <summary>
    /// Operator expected state handler.
    /// </summary>
    private void OperatorExpectedStateHandler()
    {
      var c = expression[position];

      if (c == ' ')
        return;

      if (c == ')')
      {
        // ')' ends this nested parse; inside a function call it also closes the last argument and
        // builds the call.
        stopParse = true;

        if (!string.IsNullOrEmpty(functionName))
        {
          MergeExpressions();
          functionParams.Add(expr1);
          expr1 = GetFunctionExpression(functionName, functionParams);
        }
      }

      else if (c == ',')
      {
        // Commas are only valid as argument separators inside a function call.
        if (string.IsNullOrEmpty(functionName))
          throw new ExpressionParserException(ParserError.OperatorExpected, expression, position);
        MergeExpressions();
        functionParams.Add(expr1);
        // Clears the finished argument so the next one starts a fresh operand chain.
        expr1 = null;
        state = ParserState.ExpressionExpected;
      }

      else
      {
        position--;

        // Symbol and letter operators are collected from separate sets, so "a>=b" splits into
        // operand, ">=" and operand.
        if (Consts.OperatorCharSet.Contains(c))
          operSymbols = Consts.OperatorCharSet;

        else if (Consts.AlphaOperatorCharSet.Contains(c))
          operSymbols = Consts.AlphaOperatorCharSet;

        else
          throw new ExpressionParserException(ParserError.OperatorExpected, expression, position);

        token.Clear();
        state = ParserState.Operator;
      }
    }

    /// <summary>
    /// Operator state handler.
    /// </summary>
    private void OperatorStateHandler()
    {
      var c = expression[position];

      if (operSymbols.Contains(c))
      {
        token.Append(c);
      }
      else
      {
        var str = token.ToString();

        if (Evaluator.FindOperator(str) == null)
          throw new ExpressionParserException(ParserError.UnknownOperator, expression, position - token.Length);

        // The first operator after an operand fills oper1, the next fills oper2; MergeExpression
        // folds them once the third operand arrives.
        if (operArity == OperatorArity.Unary)
          unaryOper = str;

        else if (string.IsNullOrEmpty(oper1))
          oper1 = str;

        else
          oper2 = str;

        // The character that ended the operator is read again as the start of the next operand.
        position--;
        state = ParserState.ExpressionExpected;
      }
    }

    /// <summary>
    /// Function parameters expected state handler.
    /// </summary>
    private void FunctionParamsExpectedStateHandler()
    {
      var c = expression[position];

      if (c == ' ')
        return;

      if (c == '(')
      {
        position++;
        // The nested parser collects comma-separated arguments and builds the function call itself
        // when it meets ')'.
        MergeExpression(NewInstance().GetExpressionFromString(expression, ref position, funcName));
      }
      else
      {
        // A function name without '(' is only valid when the function takes zero arguments.
        var func = Evaluator.FindFunction(funcName, 0);
        if (func == null)
          throw new ExpressionParserException(ParserError.FunctionParamsExpected, expression, position);

        MergeExpression(func.GetExpression());
      }

      // The nested parse left position just past ')'; stepping back cancels the loop's increment.
      position--;
      funcName = null;
      exprExists = false;
      operArity = OperatorArity.Binary;
      state = ParserState.OperatorExpected;
    }

    /// <summary>
    /// Property state handler.
    /// </summary>
    private void PropertyStateHandler()
    {
      var c = expression[position];

      if (c == ']')
      {
        // Spaces around a property name inside brackets are dropped; inner spaces are kept only if
        // the property set allows them.
        var str = token.ToString().Trim();
        MergeExpression(Evaluator.GetPropertyExpression(str));
        exprExists = false;
        operArity = OperatorArity.Binary;
        state = ParserState.OperatorExpected;
      }

      else if (!Consts.PropertyCharSet.Contains(c))
        throw new ExpressionParserException(ParserError.InvalidPropertyName, expression, position);

      else
        token.Append(c);
    }

    /// <summary>
    /// Finalizes parsing.
    /// </summary>
    private void FinalizeParsing()
    {
      // Input may end only in the middle of an operand or right after one; ending after an
      // operator or inside '[' is an error.
      if ((state != ParserState.Expression) && (state != ParserState.OperatorExpected))
        throw new ExpressionParserException(ParserError.ExpressionExpected, expression, position);

      if (state == ParserState.Expression)
      {
        if (!exprExists)
          throw new ExpressionParserException(ParserError.ExpressionExpected, expression, position);

        if (quoted)
          throw new ExpressionParserException(ParserError.ClosingQuoteExpected, expression, position);

        var str = token.ToString();

        if (!string.IsNullOrEmpty(str))
        {
          AbstractExpression expr;

          // A bare function name at the end of input is a zero-argument call.
          if (Evaluator.FunctionExists(str))
          {
            var func = Evaluator.FindFunction(str, 0);
            if (func == null)
              throw new ExpressionParserException(ParserError.FunctionParamsExpected, expression, position);
            expr = func.GetExpression();
          }
          else
          {
            expr = Evaluator.GetConstantExpression(str, false);
          }

          MergeExpression(expr);
        }
      }

      MergeExpressions();
    }
    #endregion

    #region Expression creating methods

    /// <summary>
    /// Gets operator expression.
    /// </summary>
    /// <param name="operName">Operator name.</param>
    /// <param name="arity">Arity.</param>
    /// <param name="leftExpr">Left-side expression.</param>
    /// <param name="rightExpr">Right-side expression.</param>
    /// <returns>Expression.</returns>
    private AbstractExpression GetOperatorExpression(string operName, OperatorArity arity,
      AbstractExpression leftExpr, AbstractExpression rightExpr)
    {
      Contract.Ensures(Contract.Result<AbstractExpression>() != null);

      var oper = Evaluator.FindOperator(operName);
      if (oper == null)
        throw new ExpressionParserException(ParserError.UnknownOperator, expression, position);
      if (!oper.Arity.Contains(arity))
        throw new ExpressionParserException(ParserError.WrongArity, expression, position);

      return oper.GetExpression(leftExpr, rightExpr);
    }

    /// <summary>
    /// Gets function expression.
    /// </summary>
    /// <param name="funcName">Function name.</param>
    /// <param name="paramsExpr">Parameters expressions.</param>
    /// <returns>Expression.</returns>
    private AbstractExpression GetFunctionExpression(string funcName, IList<AbstractExpression> paramsExpr)
    {
      Contract.Ensures(Contract.Result<AbstractExpression>() != null);

      var func = Evaluator.FindFunction(funcName, paramsExpr.Count);
      if (func == null)
        throw new ExpressionParserException(ParserError.WrongParamCount, expression, position);

      return func.GetExpression(paramsExpr);
    }

    /// <summary>
    /// Merges expression.
    /// </summary>
    /// <param name="expr">New expression.</param>
    private void MergeExpression(AbstractExpression expr)
    {
      Contract.Requires(expr != null);

      // A pending unary operator binds tighter than any binary operator, so it wraps only this
      // operand.
      if (!string.IsNullOrEmpty(unaryOper))
      {
        expr = GetOperatorExpression(unaryOper, OperatorArity.Unary, null, expr);
        unaryOper = null;
      }

      if (!string.IsNullOrEmpty(oper2))
        expr3 = expr;
      else if (!string.IsNullOrEmpty(oper1))
        expr2 = expr;
      else
        expr1 = expr;

      if (!string.IsNullOrEmpty(oper2))
      {
        // With a <= b, a b c becomes (a b) c, so equal priorities group left-to-right, and held
        // operators not looser than b are folded in too; otherwise a is held until b c is complete.
        if (Evaluator.CompareOperatorPriority(oper1, oper2) <= 0)
        {
          expr1 = GetOperatorExpression(oper1, OperatorArity.Binary, expr1, expr2);
          oper1 = oper2;
          expr2 = expr3;
          while ((heldOpers.Count > 0) && (Evaluator.CompareOperatorPriority(heldOpers.Peek().Key, oper1) <= 0))
            expr1 = GetOperatorExpression(heldOpers.Peek().Key, OperatorArity.Binary, heldOpers.Pop().Value, expr1);
        }
        else
        {
          heldOpers.Push(new KeyValuePair<string, AbstractExpression>(oper1, expr1));
          expr1 = expr2;
          oper1 = oper2;
          expr2 = expr3;
        }

        oper2 = null;
        expr3 = null;
      }
    }

    /// <summary>
    /// Merges expressions.
    /// </summary>
    private void MergeExpressions()
    {
      // Folds the remaining held operators; called at the end of input and before each function
      // argument is stored.
      if (string.IsNullOrEmpty(oper1))
        return;

      expr1 = GetOperatorExpression(oper1, OperatorArity.Binary, expr1, expr2);
      oper1 = null;
      expr2 = null;
      while (heldOpers.Count > 0)
        expr1 = GetOperatorExpression(heldOpers.Peek().Key, OperatorArity.Binary, heldOpers.Pop().Value, expr1);
    }
    #endregion
  }
}
