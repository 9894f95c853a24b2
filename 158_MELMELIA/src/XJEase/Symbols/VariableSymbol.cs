/*
 * Abstract base for variable symbols, holding a width, an expression type and boolean flags.
 * Everything except the width is kept in the shared m_props bits, with the type in bits 4 to 7.
 * IsMutable's setter calls PromoteToMutable, which derived symbols override, when the flag turns
 * on. GetCodeType then picks the mutable or plain .NET type according to the current flag.
 */
using System;
using System.CodeDom;
using MELMELIA.Common;
using MELMELIA.XJEase.Compilation.Parser;

namespace MELMELIA.XJEase.Symbols
{
    public abstract partial class VariableSymbol : Symbol
    {
        protected VariableSymbol ( string name, uint width, in FileLocation location ) : base ( name, location )
        {
            Width = width;
        }

        protected VariableSymbol ( string name, uint width, in FileLocation location, ExpressionType type ) : this ( name, width, location )
        {
            Type = type;
        }

        public ExpressionType Type
        {
            // E.g. m_props 0x35 masks to 0x30 and shifts down to type 3.
            get { return ( ExpressionType ) ( ( ( uint ) m_props & 0xF0u ) >> 4 ); }
            set
            {
                // The old type bits are cleared first so the new value cannot mix with them;
                // values above 15 lose their high bits, e.g. 18 is stored and read back as 2.
                m_props &= ( SymbolProperty ) ~0xF0u;
                m_props |= ( SymbolProperty ) ( ( uint ) value << 4 & 0xF0u );
            }
        }

        public bool IsConstant
        {
            get { return ( m_props & SymbolProperty.IsConstant ) != 0; }
            internal set
            {
                m_props = m_props.SetFlag( SymbolProperty.IsConstant, value );
            }
        }

        public bool IsReadOnly
        {
            get { return ( m_props & SymbolProperty.IsReadOnly ) != 0; }
            internal set
            {
                m_props = m_props.SetFlag ( SymbolProperty.IsReadOnly, value );
            }
        }

        public bool IsConfig
        {
            get { return ( m_props & SymbolProperty.IsConfig ) != 0; }
            internal set
            {
                m_props = m_props.SetFlag ( SymbolProperty.IsConfig, value );
            }
        }

        public bool IsFilename
        {
            get { return ( m_props & SymbolProperty.IsFilename ) != 0; }
            internal set
            {
                // Throws even when clearing the flag, so Type must be STRING before any
                // assignment.
                if ( Type != ExpressionType.String )
                    throw new InvalidOperationException ( "Filename variable must be a STRING type" );

                m_props = m_props.SetFlag ( SymbolProperty.IsFilename, value );
            }
        }

        public bool IsAssignable
        {
            get { return !IsConstant && !IsReadOnly; }
        }

        public bool IsHidden
        {
            // E.g. "*tmp*" is hidden; a lone "*" also counts, since it both starts and ends with
            // the star.
            get { return Name.StartsWith ( "*" ) && Name.EndsWith ( "*" ); }
        }

        /* Variables that are created by (the compiler) for type
         * conversions, and where conversions need to be added to
         * accommodate narrowing, should be initially "mutable".
         *
         * Imperative mutation of these variables before their declaration
         * will promote the declaration of the underlying .NET variable
         * to be mutable (a 'var' rather than a const) from its
         * initial declaration.
         */
        internal bool IsMutable
        {
            get { return ( m_props & SymbolProperty.IsMutable ) != 0; }
            set
            {
                var prevMutable = IsMutable;

                m_props = m_props.SetFlag ( SymbolProperty.IsMutable, value );

                // Promotion happens only on a false-to-true change; clearing the flag does not
                // retype a declaration that was already promoted.
                if ( !prevMutable && value )
                    PromoteToMutable ( );
            }
        }

        public override string ToString ()
        {
            // A width of 0 drops the suffix; otherwise, e.g. for width 8, " (width 8)" is appended
            // after the type and name.
            if ( Width == 0 )
                return Type.GetOutputFormat() + " " + Name;

            return String.Format ( "{0} {1} (width {2})", Type.GetOutputFormat(), Name, Width );
        }

        public Type GetCodeType ()
        {
            var type = Type;

            // The result depends on IsMutable at call time, so a PromoteToMutable override running
            // after the flag is set gets the mutable type.
            if ( IsMutable )
                return type.ToMutableCodeType ( );
            else
                return type.ToCodeType ( );
        }
    }
}
