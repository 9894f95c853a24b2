using MELMELIA.XJEase.Interpreter;

using System;
using System.Collections.Generic;
using System.Text;
using JetBrains.Annotations;

using MELMELIA.Common;
using System.CodeDom;
using System.Linq;


namespace MELMELIA.XJEase.Symbols
{
	public class FunctionSymbol : Symbol
	{
		private static readonly VariableSymbol[] EmptyArgs = new VariableSymbol[0];

		/// <summary>
		/// True if this is a public function that's defined in device files. The function in the device
		/// file will appear after a corresponding function in a sequence file.
		/// </summary>
		public bool IsDevicePublic
		{
			get { return m_props.HasFlag(SymbolProperty.IsDevicePublic); }
			internal set { m_props = m_props.SetFlag(SymbolProperty.IsDevicePublic, value); }
		}

		/// <summary>True if the function is a declaration; that is, its body is empty.</summary>
		public bool IsDeclaration
		{
			get { return m_props.HasFlag(SymbolProperty.IsDeclaration); }
			internal set { m_props = m_props.SetFlag(SymbolProperty.IsDeclaration, value); }
		}

		/// <summary>
		/// True if this is a wrapper function around an external API.
		/// </summary>
		internal bool IsWrapper
		{
			get { return m_props.HasFlag(SymbolProperty.IsWrapper); }
			set { m_props = m_props.SetFlag(SymbolProperty.IsWrapper, value); }
		}

		/// <summary>True if this calls down into an external resource (like an SVF file).</summary>
		internal bool IsExternalApi
		{
			get { return m_props.HasFlag(SymbolProperty.IsExternalApi); }
			set	
			{
				// Setting this sets IsWrapper too, but clearing it leaves IsWrapper unchanged, so
				// every external API stays a wrapper.
				if (value)
					IsWrapper = true;
				m_props = m_props.SetFlag(SymbolProperty.IsExternalApi, value); 
			}
		}

		/// <summary>
		/// True if the function's visibility was specified explicitly.
		/// </summary>
		public bool HasExplicitVisibility
		{
			get { return m_props.HasFlag(SymbolProperty.HasExplicitVisibility); }
			internal set { m_props = m_props.SetFlag(SymbolProperty.HasExplicitVisibility, value); }
		}

		/// <summary>True if this function matches the Test signature (0 inputs, 1 integer result).</summary>
		public bool IsTestFunction
		{
			get
			{
				// Global functions qualify, and so do internal ones only when also marked device
				// public; any other visibility is never a test.
				if (Visibility != Visibility.Global && (Visibility != Visibility.Internal || !IsDevicePublic))
					return false;

				if (Inputs.Length != 0 || Outputs.Length != 1)
					return false;

				if (Outputs[0].Type != ExpressionType.Integer)
					return false;

				return true;
			}
		}

		/// <summary>True if this function matches the Trst signature (0 inputs, 0 outputs).</summary>
		public bool IsTrstFunction
		{
			// Unlike the test check, an internal device public function never counts as a Trst
			// function.
			get { return (Visibility == Visibility.Global && Inputs.Length == 0 && Outputs.Length == 0); }
		}

		/// <summary>True if this function matches the PostTest signature (2 inputs, 0 outputs).</summary>
		public bool IsPostTestFunction
		{
			get
			{
				if (Visibility != Visibility.Global)
					return false;

				if (Inputs.Length != 2 || Outputs.Length != 0)
					return false;

				// Both inputs must be integers; output widths and input widths are not checked
				// here.
				if (Inputs[0].Type != ExpressionType.Integer || Inputs[1].Type != ExpressionType.Integer)
					return false;

				return true;
			}
		}

		/// <summary>The inputs to this function.</summary>
		internal VariableSymbol[] Inputs = EmptyArgs;
		/// <summary>The outputs from this function.</summary>
		internal VariableSymbol[] Outputs = EmptyArgs;

		/// <summary>The class in the CodeDom representation of the program that this symbol
		/// appears in. This value is fixed up by the code emitter after the code DOM has been built.</summary>
		[CanBeNull]
		internal CodeTypeDeclaration CodeClass { get; private set; }
		/// <summary>The method in the CodeDom representation of the program that this symbol
		/// appears in. This value is fixed up by the code emitter after the code DOM has been built.
		/// Do not change it or try and use it within a symbol.</summary>
		[CanBeNull]
		internal CodeMemberMethod CodeMethod { get; private set; }

		public FunctionSymbol(String name, FileLocation location)
			: base(name, location)
		{
		}
		public FunctionSymbol(String name, FileLocation location, Visibility visibility)
			: this(name, location)
		{
			Visibility = visibility;
		}

		public override string ToString()
		{
			var builder = new StringBuilder()
				.Append(Visibility)
				.Append(" ")
				.Append(Name)
				.Append("(");

			builder.Append(Inputs.Select(i => i.ToString()).StringJoin(", "));
			builder.Append(")(");
			builder.Append(Outputs.Select(i => i.ToString()).StringJoin(", "));
			builder.Append(")");

			if (IsDeclaration)
				builder.Append(" [DECL]");

			if (IsDevicePublic)
				builder.Append(" [DGLOBAL]");

			return builder.ToString();
		}

		/// <summary>
		/// Yields at most one error and stops at the first mismatch, checking input count, then
		/// output count, then each input, then each output.
		/// </summary>
		internal IEnumerable<Error> MatchArgumentTypes(FileLocation location, IList<FunctionParameterType> inputs, IList<FunctionParameterType> outputs, bool isDeclaration = false)
		{
			if(inputs.Count != Inputs.Length)
			{
				// The count check comes first so the indexed loops below never read past the end
				// of the shorter list.
				yield return MakeError(location, "Incorrect number of input parameters to '{0}' (defined at {1}).", Name, Location);
				yield break;
			}

			if (outputs.Count != Outputs.Length)
			{
				yield return MakeError(location, "Incorrect number of output parameters to '{0}' (defined at {1}).", Name, Location);
				yield break;
			}

			for (int i = 0; i < Inputs.Length; ++i)
			{
				if (inputs[i].Type != Inputs[i].Type)
				{
					// Reports the innermost location of the definition, while the count errors
					// above report the whole location.
					yield return MakeError(location, "Function '{0}' (defined at {1}): argument for parameter '{2}' is of type {3} rather than {4}.",
						Name, Location.Innermost, Inputs[i].Name, inputs[i].Type.GetOutputFormat(), Inputs[i].Type.GetOutputFormat());
					yield break;
				}
				// Widths are compared only when matching a declaration, so an ordinary call may
				// pass arguments of a different width.
				if (isDeclaration && inputs[i].Width != Inputs[i].Width)
				{
					yield return MakeError(location, "Function '{0}' (defined at {1}): argument for parameter '{2}' has a different width specified.",
						Name, Location.Innermost, Inputs[i].Name);
					yield break;
				}
			}

			for (int i = 0; i < Outputs.Length; ++i)
			{
				if (outputs[i].Type != Outputs[i].Type)
				{
					yield return MakeError(location, "Function '{0}' (defined at {1}): argument for parameter '{2}' is of type {3} rather than {4}.",
						Name, Location.Innermost, Outputs[i].Name, outputs[i].Type.GetOutputFormat(), Outputs[i].Type.GetOutputFormat());
					yield break;
				}
				if (isDeclaration && outputs[i].Width != Outputs[i].Width)
				{
					yield return MakeError(location, "Function '{0}' (defined at {1}): argument for parameter '{2}' has a different width specified.",
						Name, Location.Innermost, Outputs[i].Name);
					yield break;
				}
			}
		}

		private Error MakeError(FileLocation location, String format, params object[] args)
		{
			return new Error(ErrorId.SemanticError, location, format, args);
		}

		internal void Resolved(CodeTypeDeclaration @class, CodeMemberMethod method)
		{
			CodeClass = @class;
			CodeMethod = method;
		}

		private Dictionary<uint, CodeMemberMethod> m_overloads;

		/// <summary>
		/// Needs CodeClass to be set by Resolved first, or this throws on a null CodeClass. A
		/// repeated key replaces the earlier method in the map, but the earlier one stays among the
		/// class members.
		/// </summary>
		internal void AddOverload(uint key, CodeMemberMethod method)
		{
			if (m_overloads == null)
				m_overloads = new Dictionary<uint, CodeMemberMethod>();

			m_overloads[key] = method;

			// Checked so that registering the same method under two keys adds it to the class only
			// once.
			if (!CodeClass.Members.Contains(method))
				CodeClass.Members.Add(method);
		}

		[CanBeNull]
		internal CodeMemberMethod GetOverload(uint key)
		{
			// Returns null both when no overload was ever added and when the key is unknown.
			CodeMemberMethod method = null;
			if (m_overloads != null)
				m_overloads.TryGetValue(key, out method);
			return method;
		}
	}

	/// <summary>
	/// Compare FunctionSymbols by their declaration locations to detect repeated function declarations.
	/// </summary>
	public class FunctionSymbolLocationComparer : IEqualityComparer<FunctionSymbol>
	{
		public bool Equals(FunctionSymbol x, FunctionSymbol y)
		{
			// Two locations without sub-locations count as equal here; one with and one without
			// never do.
			bool subLocEqual = false;
			if(!x.Location.HasSubLocation && !y.Location.HasSubLocation)
				subLocEqual = true;
			if (x.Location.HasSubLocation && y.Location.HasSubLocation
				&& x.Location.SubLocation.LineNumber == y.Location.SubLocation.LineNumber)
				subLocEqual = true;

			// Sub-locations are compared by line number only.
			return PathUtils.PathsEqual(x.Location.GetPath(), y.Location.GetPath())
				&& x.Location.LineNumber == y.Location.LineNumber && subLocEqual;
		}

		public int GetHashCode(FunctionSymbol sym)
		{
			// All empty locations share hash zero so they land in one bucket.
			if (sym.Location.IsEmpty)
				return 0;
			// Hashes the raw path string while Equals uses PathsEqual, so paths that PathsEqual
			// treats as equal but spell differently may hash differently.
			return sym.Location.GetPath().GetHashCode() ^ sym.Location.LineNumber.GetHashCode();
		}

		public static readonly IEqualityComparer<FunctionSymbol> Instance = new FunctionSymbolLocationComparer();
	}
}
