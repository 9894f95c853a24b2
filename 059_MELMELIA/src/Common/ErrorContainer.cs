/*
 * Wraps one Error so that assigning through Value keeps CircuitError in step, removing the
 * previously held error and adding the new one.
 */
using System;

namespace MELMELIA.Common
{
	public struct ErrorContainer
	{
		Error m_error;

		public Error Value
		{
			get
			{
				return m_error;
			}
			set
			{
				if( value == null )
				{
					if( m_error != null )
					{
						CircuitError.RemoveError( m_error );
					}
					m_error = null;
				}
				else if( m_error == null )
				{
					m_error = value;
					CircuitError.AddError( value );
				}
				else
				{
					// An error that Equals the held one leaves CircuitError untouched, so
					// assigning the same error again does not add it a second time.
					if( m_error.Equals( value ) == false )
					{
						CircuitError.RemoveError( m_error );
						m_error = value;
						CircuitError.AddError( m_error );
					}
				}
			}
		}

		public static implicit operator Error( ErrorContainer container )
		{
			return container.Value;
		}

		public ErrorContainer( Error error )
		{
			m_error = null;
			Value = error;
		}
	}
}
