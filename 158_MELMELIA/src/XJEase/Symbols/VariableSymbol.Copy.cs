/*
 * Keeps a variable's expression type and its boolean flags together in the m_props bit field, and
 * maps the type to a .NET type for code generation. The type takes bits 4 to 7, and each flag uses
 * its own SymbolProperty value. When IsMutable first changes from false to true, it calls the
 * overridable PromoteToMutable hook.
 */
using System;
using System.CodeDom;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Symbols
{
   public abstract partial class VariableSymbol : Symbol
   {
      protected VariableSymbol(string name, uint width, in FileLocation location) : base(name, location)
      {
         Width = width;
      }

      protected VariableSymbol(string name, uint width, in FileLocation location, ExpressionType type) : this(name, width, location)
      {
         Type = type;
      }

      //: Properties
      public ExpressionType Type
      {
         get
         {
            // Masks bits 4 to 7 and shifts them down, so m_props 0x35 gives type value 3.
            return (ExpressionType)((((uint)m_props & 0xf0) >> 4));
         }

         // Values above 15 lose their high bits through the 0xf0 mask, so a value of 17 is stored
         // as 1.
         set
         {
            //: Clear out type bits.
            m_props &= (SymbolProperty)~0xf0u;
            //: Set type
            m_props |= (SymbolProperty)(((uint)value << 4) & 0xf0);
         }
      }

      public bool IsConstant
      {
         get
         {
            return (m_props & SymbolProperty.IsConstant) != 0;
         }

         internal set
         {
            m_props = m_props.SetFlag(SymbolProperty.IsConstant, value);
         }
      }

      public bool IsReadOnly
      {
         get
         {
            return (m_props & SymbolProperty.IsReadOnly) != 0;
         }

         internal set
         {
            m_props = m_props.SetFlag(SymbolProperty.IsReadOnly, value);
         }
      }

      public bool IsConfig
      {
         get
         {
            return (m_props & SymbolProperty.IsConfig) != 0;
         }

         internal set
         {
            m_props = m_props.SetFlag(SymbolProperty.IsConfig, value);
         }
      }

      public bool IsFilename
      {
         get
         {
            return (m_props & SymbolProperty.IsFilename) != 0;
         }

         internal set
         {
            // The check uses Type, so Type must be String before this flag is set, and the same
            // holds when the flag is cleared.
            if (Type != ExpressionType.String)
               throw new InvalidOperationException("Filename variable must be a STRING type");

            m_props = m_props.SetFlag(SymbolProperty.IsFilename, value);
         }
      }

      public bool IsAssignable
      {
         get
         {
            return !IsConstant && !IsReadOnly;
         }
      }

      public bool IsHidden
      {
         get
         {
            // Names wrapped in asterisks, such as *x*, count as hidden, and a lone "*" passes both
            // checks.
            return Name.StartsWith("*") && Name.EndsWith("*");
         }
      }

      internal bool IsMutable
      {
         get
         {
            return (m_props & SymbolProperty.IsMutable) != 0;
         }

         set
         {
            // The old value is read before the flag changes, so only a false-to-true change calls
            // the hook, and clearing the flag or setting it again does nothing more.
            bool prevIsMutable = IsMutable;

            m_props = m_props.SetFlag(SymbolProperty.IsMutable, value);

            //: If IsMutable is being set for the first time, adjust type accordingly.
            if (!prevIsMutable & value)
               PromoteToMutable();
         }
      }

      public System.Type GetCodeType()
      {
         ExpressionType type = Type;

         return IsMutable ? type.ToMutableCodeType() : type.ToCodeType();
      }

      public override string ToString()
      {
         if (Width == 0)
            return $"{Type.GetOutputFormat()} {Name}";

         return $"{Type.GetOutputFormat()} {Name} (width {Width})";
      }
   }
}
