using System.CodeDom;
using System;
using System.Collections.Generic;
using MELMELIA.Common;
using static MELMELIA.Common.OutputFormatEnumExtensions;
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Symbols
{
	/// <summary>
	/// Function parameter type. How does the compiler see a particular parameter, what does it need? Type and specialisation?
	/// </summary>
	/// <param name="Type">Expression type of this parameter</param>
	/// <param name="Width">Width of variable - 0 means not defined.</param>
	internal record FunctionParameterType(ExpressionType Type, uint Width, ExpressionType ArrayType, uint Depth, IEnumerable<CodeExpression>? ArrayInitialisation)
	{
		private static FunctionParameterType SimpleInteger { get; } = new(ExpressionType.Integer, 0, ExpressionType.Invalid, 0, null);
		private static FunctionParameterType SimpleString { get; } = new(ExpressionType.String, 0, ExpressionType.Invalid, 0, null);
		private static FunctionParameterType SimpleFile { get; } = new(ExpressionType.File, 0, ExpressionType.Invalid, 0, null);

		public override string ToString()
		{
			if (Type == ExpressionType.Array)
			{
				// Array text shows the element type and depth, and leaves out Width.
				return $"{ArrayType.GetOutputFormat()}[] DEPTH {Depth}";
			}

			if (Width == 0)
			{
				return Type.GetOutputFormat();
			}

			return $"{Type.GetOutputFormat()} WIDTH {Width}";
		}

		public static FunctionParameterType Create(ExpressionType type, uint width, ExpressionType arrayType, uint depth, IEnumerable<CodeExpression>? arrayInitialisation)
		{
			// With width 0, Integer, String and File always share one instance each, and any array
			// type, depth or initialisation passed in is dropped. Record equality still compares
			// values, so sharing does not change comparisons.
			if (width == 0)
			{
				// Common frequently-used object instances, do not need to differentiate on array details.
				if (type == ExpressionType.Integer)
				{
					return SimpleInteger;
				}
				if (type == ExpressionType.String)
				{
					return SimpleString;
				}
				if (type == ExpressionType.File)
				{
					return SimpleFile;
				}
			}

			return new FunctionParameterType(type, width, arrayType, depth, arrayInitialisation);
		}

		public static FunctionParameterType Create(ExpressionType type, uint width = 0)
		{
			if (type == ExpressionType.Array)
			{
				// An array needs its element type and depth, which this overload cannot supply.
				throw new ArgumentException("Array types need more information", nameof(type));
			}

			return Create(type, width, ExpressionType.Invalid, 0, null);
		}

		public static FunctionParameterType Create(VariableSymbol symbol)
		{
			return Create(symbol.Type, symbol.Width, symbol.ArrayType, symbol.Depth, null);
		}

		public static FunctionParameterType Create(IXJEaseValue value) => value switch {
			IntValue integer => Create(ExpressionType.Integer, integer.Width),
			StringValue str => Create(ExpressionType.String, str.Width),
			FileValue _ => Create(ExpressionType.File),
			XJEaseArrayBase array => CreateArrayParameterType(array),
			null => null!, // Can't happen
			_ => throw new XJEaseException("Unsupported argument type")
		};

		private static FunctionParameterType CreateArrayParameterType(XJEaseArrayBase array)
		{
			// The runtime type may derive from XJEaseArray<T>, so the base chain is searched to
			// reach the generic argument.
			var type = FindArrayType(array.GetType())
				?? throw new XJEaseException("Unsupported array type");

			// The second item is the nesting depth, not a bit width. For example,
			// XJEaseArray<XJEaseArray<IntValue>> gives (Integer, 2), while the array's own Width
			// becomes the parameter width.
			var (elementType, width) = GetElementSpecificationFromType(type.GenericTypeArguments[0]);
			return Create(ExpressionType.Array, array.Width, elementType, width, null);
		}
		/// <summary>
		/// Type type may be an XJEaseArrayBase, or derived from, in which case search for XJEaseArray<> we can query for the element type.
		/// </summary>
		internal static Type? FindArrayType(Type? type)
		{
			// This stops at object, or at null for interfaces. A type with no XJEaseArray<> in its
			// chain yields null.
			for (var candidateType = type;
				candidateType != null && candidateType != typeof(object);
				candidateType = candidateType.BaseType)
			{
				if (candidateType.IsGenericType && candidateType.GetGenericTypeDefinition() == typeof(XJEaseArray<>))
				{
					return candidateType;
				}
			}

			return null;
		}

		/// <summary>
		/// Analyse an element type to decompose it to set ExpressionType and Width parameters.
		/// </summary>
		internal static (ExpressionType, uint) GetElementSpecificationFromType(Type elementType)
		{
			if (elementType == typeof(IntValue))
			{
				// A direct IntValue or StringValue element counts as depth 1, and each nested
				// array level adds one.
				return (ExpressionType.Integer, 1);
			}
			if (elementType == typeof(StringValue))
			{
				return (ExpressionType.String, 1);
			}

			var asArrayType = FindArrayType(elementType);
			if (asArrayType != null)
			{
				var childType = asArrayType.GenericTypeArguments[0];
				var element = GetElementSpecificationFromType(childType);
				return (element.Item1, element.Item2 + 1);
			}

			// FileValue elements and any other types are rejected here.
			throw new XJEaseException("Unsupported array type");
		}
	}
}
