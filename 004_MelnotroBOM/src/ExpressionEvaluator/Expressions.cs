using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;

namespace Melnotro.BOM.ExpressionEvaluator
{
    /// <summary>
    /// A node of a parsed BOM expression. It prints back to the expression language and compiles to a LINQ expression
    /// over a context object (the item the expression is evaluated for).
    /// </summary>
    public abstract class AbstractExpression
    {
        public abstract Expression Compile(ParameterExpression context);
    }

    public class ConstantExpression : AbstractExpression
    {
        public object Value { get; }

        public ConstantExpression(object value)
        {
            Value = value;
        }

        public override Expression Compile(ParameterExpression context)
        {
            return Expression.Constant(Value, Value?.GetType() ?? typeof(object));
        }

        public override string ToString()
        {
            switch (Value)
            {
                case null:
                    return "\"\"";
                case string str:
                    // A quote inside a quoted constant is doubled, as the parser reads it.
                    return Consts.QuoteChar + str.Replace(Consts.QuoteChar.ToString(), new string(Consts.QuoteChar, 2)) + Consts.QuoteChar;
                case IFormattable formattable:
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return Value.ToString();
            }
        }
    }

    public abstract class PropertyExpression : AbstractExpression
    {
        public string Name { get; }

        protected PropertyExpression(string name)
        {
            Name = name;
        }

        protected abstract object GetValue(string name, object context);

        public override Expression Compile(ParameterExpression context)
        {
            Func<object, object> getValue = ctx => GetValue(Name, ctx);
            return Expression.Invoke(Expression.Constant(getValue), context);
        }

        public override string ToString()
        {
            return "[" + Name + "]";
        }
    }

    public sealed class FunctionExpression : AbstractExpression
    {
        public Function Function { get; }
        public IList<AbstractExpression> Parameters { get; }

        public FunctionExpression(Function function, IEnumerable<AbstractExpression> parameters)
        {
            Function = function;
            Parameters = parameters.ToList();
        }

        public override Expression Compile(ParameterExpression context)
        {
            return Function.CompileExpression(Parameters.Select(p => p.Compile(context)).ToArray(), context);
        }

        public override string ToString()
        {
            // A function without parameters is written as its bare name, which is how the parser reads it.
            if (Parameters.Count == 0)
                return Function.Name;
            return Function.Name + "(" + string.Join(", ", Parameters.Select(p => p.ToString())) + ")";
        }
    }

    public sealed class OperatorAritySet
    {
        private readonly HashSet<OperatorArity> arities;

        public OperatorAritySet(params OperatorArity[] arities)
        {
            this.arities = new HashSet<OperatorArity>(arities);
        }

        public bool Contains(OperatorArity arity)
        {
            return arities.Contains(arity);
        }
    }

    /// <summary>
    /// An operator of the expression language. A smaller <see cref="Priority"/> binds tighter.
    /// </summary>
    public abstract class Operator
    {
        public string Name { get; }
        public OperatorAritySet Arity { get; }
        public int Priority { get; }

        public bool IsAlphaOperator => Name.All(char.IsLetter);

        protected Operator(string name, OperatorAritySet arity, int priority)
        {
            Name = name;
            Arity = arity;
            Priority = priority;
        }

        public abstract Expression CompileExpression(Expression leftExpr, Expression rightExpr, ParameterExpression context);

        public AbstractExpression GetExpression(AbstractExpression leftExpr, AbstractExpression rightExpr)
        {
            return new OperatorExpression(this, leftExpr, rightExpr);
        }

        public AbstractExpression GetExpression(AbstractExpression unaryExpr)
        {
            return new OperatorExpression(this, unaryExpr);
        }
    }

    /// <summary>
    /// A function of the expression language, with a fixed number of parameters or (<see cref="AnyParamCount"/>) any number.
    /// </summary>
    public abstract class Function
    {
        public const int AnyParamCount = -1;

        public string Name { get; }
        public int ParamCount { get; }

        protected Function(string name)
            : this(name, AnyParamCount)
        {
        }

        protected Function(string name, int paramCount)
        {
            Name = name;
            ParamCount = paramCount;
        }

        public bool AcceptsParamCount(int paramCount)
        {
            return ParamCount == AnyParamCount || ParamCount == paramCount;
        }

        public abstract Expression CompileExpression(Expression[] paramExpr, ParameterExpression context);

        public AbstractExpression GetExpression(params AbstractExpression[] parameters)
        {
            return new FunctionExpression(this, parameters);
        }

        public AbstractExpression GetExpression(IEnumerable<AbstractExpression> parameters)
        {
            return new FunctionExpression(this, parameters);
        }
    }

    public abstract class AbstractExpressionSerializer<T>
    {
        public abstract T Serialize(AbstractExpression expression);
        public abstract AbstractExpression Deserialize(T expression);
    }

    /// <summary>
    /// Holds the operators and functions of an expression language, builds its constants and properties,
    /// and compiles and evaluates parsed expressions.
    /// </summary>
    public abstract class AbstractExpressionEvaluator
    {
        private readonly Dictionary<string, Operator> operators = new Dictionary<string, Operator>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<Function>> functions = new Dictionary<string, List<Function>>(StringComparer.OrdinalIgnoreCase);

        protected void AddOperator(Operator @operator)
        {
            operators[@operator.Name] = @operator;
        }

        protected void AddFunction(Function function)
        {
            if (!functions.TryGetValue(function.Name, out var overloads))
            {
                overloads = new List<Function>();
                functions.Add(function.Name, overloads);
            }
            overloads.Add(function);
        }

        public bool OperatorExists(string name)
        {
            return name != null && operators.ContainsKey(name);
        }

        public bool FunctionExists(string name)
        {
            return name != null && functions.ContainsKey(name);
        }

        public Operator FindOperator(string name)
        {
            return name != null && operators.TryGetValue(name, out var @operator) ? @operator : null;
        }

        public Function FindFunction(string name)
        {
            return name != null && functions.TryGetValue(name, out var overloads) ? overloads.FirstOrDefault() : null;
        }

        public Function FindFunction(string name, int paramCount)
        {
            return name != null && functions.TryGetValue(name, out var overloads)
                ? overloads.FirstOrDefault(f => f.AcceptsParamCount(paramCount))
                : null;
        }

        /// <summary>
        /// Negative when <paramref name="operator1"/> binds tighter than <paramref name="operator2"/>, zero when equal.
        /// </summary>
        public int CompareOperatorPriority(string operator1, string operator2)
        {
            return FindOperator(operator1).Priority - FindOperator(operator2).Priority;
        }

        public virtual ConstantExpression GetConstantExpression(object value)
        {
            return new ConstantExpression(value);
        }

        /// <summary>
        /// Builds a constant from expression text: quoted text stays a string, unquoted text is read as
        /// an integer, a number or a Boolean where it is one.
        /// </summary>
        public AbstractExpression GetConstantExpression(string value, bool quoted)
        {
            if (!quoted)
            {
                if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var intValue))
                    return GetConstantExpression(intValue);
                if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var doubleValue))
                    return GetConstantExpression(doubleValue);
                if (bool.TryParse(value, out var boolValue))
                    return GetConstantExpression(boolValue);
            }
            return GetConstantExpression(value);
        }

        public abstract PropertyExpression GetPropertyExpression(string name);

        public Func<object, object> Compile(AbstractExpression expression)
        {
            var context = Expression.Parameter(typeof(object), "context");
            var body = Expression.Convert(expression.Compile(context), typeof(object));
            return Expression.Lambda<Func<object, object>>(body, context).Compile();
        }

        public object Evaluate(AbstractExpression expression, object context)
        {
            return Compile(expression)(context);
        }

        public T ConvertExpression<T>(AbstractExpression expression, AbstractExpressionSerializer<T> serializer)
        {
            return serializer.Serialize(expression);
        }

        public AbstractExpression ConvertExpression<T>(T expression, AbstractExpressionSerializer<T> serializer)
        {
            return serializer.Deserialize(expression);
        }

        /// <summary>From one form of an expression to another, through the expression tree.</summary>
        public TOut ConvertExpression<TIn, TOut>(TIn expression, AbstractExpressionSerializer<TIn> from, AbstractExpressionSerializer<TOut> to)
        {
            return to.Serialize(from.Deserialize(expression));
        }
    }
}

// Imported by the filter evaluator; its own functions are declared beside it.
namespace Melnotro.BOM.ExpressionEvaluator.Functions
{
}
