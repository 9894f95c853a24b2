/*
 * Describes a script variable: its width, its initial value and a packed property word holding its
 * expression type and flags, plus the CodeDOM type used to emit it. Marking a variable mutable
 * switches integer and string variables to builder types. The function and global subclasses then
 * rewrite the type of their cached CodeDOM declaration, whichever of marking and caching happens
 * first.
 */
using System;
using System.CodeDom;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.XJEase.Symbols {
	public abstract partial class VariableSymbol : Symbol {
		#region Fields

		private IXJEaseValue m_initialValue;

		public readonly uint Width;

		#endregion

		#region Methods

		protected abstract void PromoteToMutable();

		#endregion

		#region Properties

		public ExpressionType Type {
			// The type lives in bits 4 to 7 of the property word, e.g. a word of 0x35 reads as
			// type 3.
			get { return (ExpressionType)(((uint)m_props & 0xF0u) >> 4); }
			set {
				// Clears those four bits and writes the new type there, leaving the other flags
				// intact. A value above 15 is truncated, so 17 would store and read back as 1.
				m_props &= (SymbolProperty) (~0xF0u);
				m_props |= (SymbolProperty)((uint)value << 4 & 0xF0u);
			}
		}
		
		public bool IsConstant { 
			get { return m_props.HasFlag(SymbolProperty.IsConstant); }
			internal set { m_props = m_props.SetFlag(SymbolProperty.IsConstant, value); }
		}
		public bool IsReadOnly { 
			get { return m_props.HasFlag(SymbolProperty.IsReadOnly); }
			internal set { m_props = m_props.SetFlag(SymbolProperty.IsReadOnly, value); }
		}
		public bool IsBuiltIn {
			get { return m_props.HasFlag(SymbolProperty.IsBuiltIn); }
			internal set { m_props = m_props.SetFlag(SymbolProperty.IsBuiltIn, value); }
		}
		public bool IsConfig { 
			get { return m_props.HasFlag(SymbolProperty.IsConfig); }
			internal set { m_props = m_props.SetFlag(SymbolProperty.IsConfig, value); }
		}
		public bool IsAssignable {
			get { return !IsConstant && !IsReadOnly; }
		}

		/// <summary>
		/// Returns the evaluated constant value of this variable.
		/// </summary>
		public IXJEaseValue InitialValue {
			get { return m_initialValue; }
			internal set { m_initialValue = value; }
		
		}

		/// <summary>
		/// Whether or not this is a mutable type version of itself
		/// </summary>
		internal bool IsMutable {
			get { return m_props.HasFlag(SymbolProperty.IsMutable); }
			set {
				// Captures the old state so promotion runs only on a false-to-true change. Setting
				// true again does nothing more, and clearing the flag does not undo an already
				// promoted declaration.
				bool oldMutable = IsMutable;
				m_props = m_props.SetFlag(SymbolProperty.IsMutable, value);
				if (!oldMutable && value) PromoteToMutable();
			}
		}
		#endregion

		#region Constructors

		public VariableSymbol(string name, uint width, FileLocation location) : base(name, location) {
			Width = width;
		}

		public VariableSymbol(string name, uint width, FileLocation location, ExpressionType type) : this(name, width, location) {
			Type = type;
		}

		#endregion

		public override string ToString()
		{
			// A width of zero leaves the width out of the text.
			if( Width == 0 )
				return string.Format("{0} {1}", Type.GetOutputFormat(), Name);
			return string.Format("{0} {1} (width {2})", Type.GetOutputFormat(), Name, Width);
		}

		/// <summary>
		/// Returns the codedom type for this variable
		/// </summary>
		/// <returns>Returns the codedom type for this variable</returns>
		public Type GetCodeType()
		{
			ExpressionType type = Type;
			// Only mutable integer and string variables map to builder types; every other case,
			// mutable or not, uses the expression type's own code type.
			if( IsMutable )
				switch( type )
				{
				case ExpressionType.Integer:
					return typeof( IntValueBuilder );
				case ExpressionType.String:
					return typeof( StringValueBuilder );
				}
			return type.GetCodeType();
		}
	}

	internal class FunctionVariableSymbol : VariableSymbol {
		private CodeVariableDeclarationStatement m_declaration;

		public FunctionVariableSymbol(string name, uint width, FileLocation location) : base(name, width, location) { }
		public FunctionVariableSymbol(string name, uint width, FileLocation location, ExpressionType type) : base(name, width, location, type) { }

		internal void StoreDeclaration(CodeVariableDeclarationStatement declaration) {
			m_declaration = declaration;

			// In case mutable property was set before the declaration was cached
			if (IsMutable) PromoteToMutable();
		}

		protected override void PromoteToMutable() {
			// Without a cached declaration nothing is rewritten yet, and StoreDeclaration applies
			// the change later. The new reference uses the type's short name.
			if (m_declaration != null)
				m_declaration.Type = new CodeTypeReference(GetCodeType().Name);
		}
	}

	internal class GlobalVariableSymbol : VariableSymbol {
		private CodeMemberField m_declaration;

		public GlobalVariableSymbol(string name, uint width, FileLocation location) : base(name, width, location) { }
		public GlobalVariableSymbol(string name, uint width, FileLocation location, ExpressionType type) : base(name, width, location, type) { }

		internal void StoreDeclaration(CodeMemberField declaration) {
			m_declaration = declaration;

			// In case mutable property was set before the declaration was cached
			if (IsMutable) PromoteToMutable();
		}

		protected override void PromoteToMutable() {
			// Rewrites the cached field's type the same way, using the short name of the builder
			// or plain type.
			if (m_declaration != null)
				m_declaration.Type = new CodeTypeReference(GetCodeType().Name);
		}
	}
}
