using System;
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.Errors
{
	/// <summary>
	/// Class that represents an error and any additional
	/// details that form part of the error.
	/// </summary>
	public class Error : ErrorBase, IEquatable<Error>
	{
		/// <summary>
		/// The category of the error.
		/// </summary>
		public ErrorCategory Category { get; set; }

		/// <inheritdoc />
		public override bool HasLocationLink => Category.IsCodeError() || Category == ErrorCategory.XJEaseIce || Category == ErrorCategory.UnresolvedFunction || Category == ErrorCategory.BsdlParser;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="msg">Message for errors</param>
		public Error( FormattableString msg )
			: this( ErrorCategory.Unknown, default, msg )
		{
		}


		/// <summary>
		/// Constructor
		/// </summary>
		///
		/// <param name="category">
		/// Error category
		/// </param>
		/// <param name="msg">Message for errors</param>
		public Error( ErrorCategory category, FormattableString msg )
			: this( category, default, msg )
		{
		}


		/// <summary>
		/// Constructor
		/// </summary>
		///
		/// <param name="loc">
		/// Location for the error
		/// </param>
		/// <param name="msg">
		/// Error message
		/// </param>
		public Error( FileLocation loc, FormattableString msg )
			: this( ErrorCategory.Unknown, loc, msg )
		{
		}


		/// <summary>
		/// Constructor
		/// </summary>
		///
		/// <param name="category">
		/// Error category
		/// </param>
		/// <param name="loc">
		/// Location for the error
		/// </param>
		/// <param name="msg">
		/// Error message
		/// </param>
		public Error( ErrorCategory category, FileLocation loc, FormattableString msg )
			: base( loc, msg )
		{
			Category = category;
		}


		/// <summary>
		/// Constructs an error from a plain message, or a composite format and its arguments.
		/// Typed as object so interpolated strings still bind to the FormattableString constructors.
		/// </summary>
		public Error( object message, params object[] args )
			: this( ErrorCategory.Unknown, default, PlainMessage( message, args ) )
		{
		}

		/// <summary>
		/// Constructs an error of a category from a plain message.
		/// </summary>
		public Error( ErrorCategory category, object message )
			: this( category, default, PlainMessage( message, Array.Empty<object>() ) )
		{
		}

		private static FormattableString PlainMessage( object message, object[] args )
		{
			// A format with arguments is kept as format and arguments (RawMessage.Format / GetArguments()).
			return args == null || args.Length == 0 ? $"{message?.ToString() ?? ""}" : System.Runtime.CompilerServices.FormattableStringFactory.Create( message.ToString(), args );
		}

		/// <summary>
		/// Construct an error from an exception.
		/// </summary>
		public Error( Exception e )
			: this( $"{e.Message}" )
		{
		}


		/// <summary>
		/// Construct an error from a string.
		/// </summary>
		///
		/// <param name="message">
		/// The error message.
		/// </param>
		public static Error FromString( string message )
		{
			return new Error( $"{message}" );
		}

		/// <summary>
		/// Modify an independent error.  Note that any nested errors are removed in the process, but error
		/// details are retained.
		/// </summary>
		public Error Modify( ErrorCategory? newCategory = null, FileLocation? newLocation = null, Func<FormattableString, FormattableString>? newMessage = null )
		{
			if( newMessage == null )
			{
				// An identity function keeps the original message when no rewrite is given.
				newMessage = x => x;
			}

			// Screens are shared by reference and details are copied one by one; nested errors are
			// not carried over.
			var error = new Error( newCategory ?? Category, newLocation ?? Location, newMessage( RawMessage ) ) { Screens = Screens };
			foreach( var item in Details )
			{
				error.AddDetail( item );
			}

			return error;
		}


		/// <summary>
		/// Modify an independent error, naming the new location and a rewrite of the message
		/// (<paramref name="message"/> and <paramref name="alterMessage"/> are the same rewrite).
		/// </summary>
		public Error Modify( ErrorCategory? category = null, FileLocation? location = null, Func<FormattableString, FormattableString>? message = null, Func<FormattableString, FormattableString>? alterMessage = null )
		{
			return Modify( newCategory: category, newLocation: location, newMessage: message ?? alterMessage );
		}

		/// <summary>
		/// Add a Screen (tab) to an error. Useful for showing which screen should be displayed to an
		/// XML parser.
		/// </summary>
		/// <param name="id">
		/// The Screen ScreenId.
		/// </param>
		public Error AddScreen( ScreenId id )
		{
			// An empty Screens may be a fixed-size array, so a new list is built instead of adding
			// in place.
			if( Screens.Any() )
			{
				Screens = Screens.Append( id ).ToList();
			}
			else
			{
				Screens = new ScreenId[] { id };
			}

			return this;
		}

		/// <summary>
		/// Add Screens (tab), can be used to reject the AddScreen.
		/// </summary>
		/// <param name="ids">
		/// The Screen ScreenId.
		/// </param>
		public Error AddScreens( params ScreenId[] ids )
		{
			if( Screens.Any() )
			{
				Screens = Screens.Concat( ids ).ToList();
			}
			else
			{
				// The caller's array becomes Screens directly, so later changes to that array show
				// through.
				Screens = ids;
			}

			return this;
		}

		/// <summary>
		/// Override of Equals to check the actual contents.
		/// </summary>
		/// <param name="obj">
		/// Error to compare against.
		/// </param>
		public override bool Equals( object obj )
		{
			return Equals( obj as Error );
		}

		/// <summary>
		/// The main Equals implementation
		/// </summary>
		/// <param name="other">
		/// Error to compare against.
		/// </param>
		public bool Equals( Error other )
		{
			if( other is null )
			{
				return false;
			}

			// Category is checked before the base comparison, so errors that differ only by
			// category are unequal.
			if( Category != other.Category )
			{
				return false;
			}

			return base.Equals( other );
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// Category is left out of the hash; equal errors still hash alike because equality
			// needs the base fields to match too.
			return base.GetHashCode();
		}

		/// <inheritdoc />
		public override string ToString()
		{
			return Message;
		}
	}
}
