/*
 * Mirrors ErrorContainer for a single Warning: setting Value registers the new warning with
 * CircuitError and unregisters the previous one.
 */
using System;

namespace MELMELIA.Common
{
	public struct WarningContainer
	{
		Warning m_warning;

		public Warning Value
		{
			get
			{
				return m_warning;
			}
			set
			{
				if( value == null )
				{
					if( m_warning != null )
					{
						CircuitError.RemoveWarning( m_warning );
					}
					m_warning = null;
				}
				else if( m_warning == null )
				{
					m_warning = value;
					CircuitError.AddWarning( value );
				}
				else
				{
					if( m_warning.Equals( value ) == false )
					{
						CircuitError.RemoveWarning( m_warning );
						m_warning = value;
						CircuitError.AddWarning( m_warning );
					}
				}
			}
		}

		public static implicit operator Warning( WarningContainer container )
		{
			return container.Value;
		}

		public WarningContainer( Warning w )
		{
			// A struct constructor must assign the field before it can call the Value setter, and
			// starting from null makes the setter register w unless w is null.
			m_warning = null;
			Value = w;
		}
	}
}
