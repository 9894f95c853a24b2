/*
 * Base for named program symbols. The symbol's visibility is packed into the low four bits of
 * m_props, beside flag bits held above them. Key exposes Name for keyed collections, and CodeName
 * is derived from the name once at construction.
 */
using MELMELIA.Collections;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Symbols
{
	public abstract class Symbol : IHasKey
	{
		internal SymbolProperty m_props;

		public string Name { get; }
		internal string CodeName { get; set; }

		public bool IsDevicePublic
		{
			get => (m_props & SymbolProperty.IsDevicePublic) != 0;
			internal set => m_props = m_props.SetFlag(SymbolProperty.IsDevicePublic, value);
		}

		public Visibility Visibility
		{
			// Reads only the low four bits of the packed properties.
			get => (Visibility) (byte) ((int) m_props & 0xf);
			internal set
			{
				// Clears the low four bits and then writes the new value's low four bits, so the
				// flag bits above them survive.
				m_props &= unchecked((SymbolProperty) ~0x0fU);
				m_props |= (SymbolProperty) ((byte) value & 0x0f);
			}
		}

		public bool IsBuiltIn
		{
			get => (m_props & SymbolProperty.IsBuiltIn) != 0;
			internal set => m_props = m_props.SetFlag(SymbolProperty.IsBuiltIn, value);
		}

		public FileLocation Location { get; internal set; }
		public string Key => Name;

		protected Symbol(string name, in FileLocation location)
		{
			Name = name;
			CodeName = XJEase.Compilation.CodeGenerator.MakeCodeName(name);
			Location = location;
		}
	}
}
