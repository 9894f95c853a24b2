using System;
using System.Collections.Generic;
using MELMELIA.Errors;

namespace MELMELIA.ProjectClasses
{
	/// <summary>
	/// This class stores errors and warnings in collections that are initialised internally.
	/// </summary>
	public class ErrorCollection : ObservableErrorsAndWarnings
	{
		/// <summary> Initializes a new instance of the <see cref="ErrorCollection"/> class. </summary>
		public ErrorCollection()
		{
			AutoAdd = false;
		}

		/// <summary> Initializes a new instance of the <see cref="ErrorCollection"/> class. </summary>
		public ErrorCollection( bool autoAdd )
		{
			AutoAdd = autoAdd;
		}

		/// <summary>
		/// Clears the Errors collection and the observers.
		/// </summary>
		public void Clear()
		{
			ClearAll();
		}

		/// <summary>
		/// Removes ALL Warnings and Errors in the Errors collection, and removes them from the Observers.
		/// </summary>
		public void RemoveAll()
		{
			// Warnings and errors are both withdrawn from the observers.
			RemoveWarningsFromObservers();
			RemoveErrorsFromObservers();
		}

		/// <summary> Adds the range of <see cref="Error"/> objects from a collection. </summary>
		public void AddRange( ErrorCollection coll )
		{
			// Each item goes through Add, so the location check applies again. If it throws
			// partway, the earlier items stay added.
			AddRange( coll.Errors );
			AddRange( coll.Warnings );
		}

		/// <exception cref="ArgumentException" />
		public override void Add( Error error )
		{
			// Code-category and DeviceInstantiation errors must carry a location link, otherwise
			// an ArgumentException is thrown.
			if (ErrorRequiresLocation( error ) && !error.HasLocationLink)
			{
				throw new ArgumentException( "Error with no location link" );
			}

			base.Add( error );
		}

		/// <summary> Adds the range of <see cref="Error"/> objects from an IEnumerable. </summary>
		public void AddRange( IEnumerable<Error> range )
		{
			foreach (Error e in range)
			{
				Add( e );
			}
		}

		/// <summary> Removes the given range of <see cref="Error"/> objects from an IEnumerable. </summary>
		public void Remove( IEnumerable<Error> errors )
		{
			foreach (var error in errors)
			{
				Remove( error );
			}
		}

		/// <summary> Adds the range of <see cref="Warning"/> objects from an IEnumerable. </summary>
		public void AddRange( IEnumerable<Warning> range )
		{
			foreach (Warning w in range)
			{
				Add( w );
			}
		}

		/// <summary> Removes the given range of <see cref="Warning"/> objects from an IEnumerable. </summary>
		public void Remove( IEnumerable<Warning> warnings )
		{
			foreach (var warning in warnings)
			{
				Remove( warning );
			}
		}

		static bool ErrorRequiresLocation( Error error ) =>
			 error.Category.IsCodeError() || error.Category == ErrorCategory.DeviceInstantiation;
	}
}
