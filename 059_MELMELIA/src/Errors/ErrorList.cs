using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.Errors
{
	public static class ErrorList
	{
		/// <summary>
		/// Method to optimise code for checking if a list contains errors and adding error.
		/// </summary>
		/// <param name="errorList"> Error list to add error to. </param>
		/// <param name="error"> Error to add to errorList. </param>
		public static void Add( ref List<Error>? errorList, Error? error )
		{
			if( error != null )
			{
				if( errorList is null )
				{
					// The list is created only for a first non-null error, so callers can keep
					// null for "no errors".
					errorList = new List<Error>( 1 ) { error };
				}
				else
				{
					errorList.Add( error );
				}
			}
		}

		/// <summary> Method to optimise code for checking if a list contains errors and adding error. </summary>
		/// <param name="errorList"> Error list to add error to. </param>
		/// <param name="errors"> Error to add to errorList. </param>
		public static void Add( ref List<Error>? errorList, IEnumerable<Error> errors )
		{
			Guard.AgainstNull( errors, nameof( errors ) );
			// Empty input leaves a null list null; the sequence may be enumerated twice, once here
			// and once to copy it.
			if( errors.Any() )
			{
				if( errorList is null )
				{
					errorList = new List<Error>( errors );
				}
				else
				{
					errorList.AddRange( errors );
				}
			}
		}


	}
}
