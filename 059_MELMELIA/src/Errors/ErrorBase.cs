using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using MELMELIA.Common;

namespace MELMELIA.Errors
{
	/// <summary>
	/// Abstract class that represents an error or warning and any additional
	/// details that form part of the error or warning.
	/// </summary>
	public abstract class ErrorBase : EventArgs
	{
		/// <summary>
		/// Location associated with the error/warning.
		/// </summary>
		public FileLocation Location { get; }

		/// <summary>
		/// Message with details/warning text
		/// </summary>
		public string FullMessage
		{
			get
			{
				// Each detail goes on its own line, indented four spaces under the main message.
				var msg = new StringBuilder( Message );
				if( m_details != null )
				{
					foreach( var item in m_details )
					{
						msg.Append( "\n    " ).Append( item.FullMessage );
					}
				}

				return msg.ToString();
			}
		}

		/// <summary>
		/// The message associated with the error/warning
		/// </summary>
		public virtual string Message
		{
			get
			{
				// With a location the message is "location: text"; an empty location gives the
				// bare text alone.
				if( !Location.IsEmpty )
				{
					return Location + ": " + BareMessage;
				}

				return BareMessage;
			}
		}

		/// <summary>
		/// The part of the message without the filename, if any.
		/// </summary>
		public string BareMessage => RawMessage.ToString() !;


		/// <summary>
		/// An array of error details
		/// </summary>
		public ReadOnlyCollection<ErrorDetail> Details => m_details.AsReadOnly();

		/// <summary>
		/// Returns true if there is a link that can be sent with the error.
		/// </summary>
		public virtual bool HasLocationLink => false;

		/// <summary>
		/// A shared empty argument array.
		/// </summary>
		private static readonly object[] EmptyArgs = Array.Empty<object>();

		private readonly List<ErrorDetail> m_details = new List<ErrorDetail>();

		/// <summary>
		/// Constructor
		/// </summary>
		///
		/// <param name="loc">
		/// File location
		/// </param>
		/// <param name="message">
		/// Error message
		/// </param>
		protected ErrorBase( FileLocation loc, FormattableString message )
			: this( loc, Array.Empty<ScreenId>(), message )
		{
		}


		/// <summary>
		/// Constructor
		/// </summary>
		///
		/// <param name="loc">
		/// File location
		/// </param>
		/// <param name="screens">
		/// CurcuitCode screen Ids - which tabs to display when error is selected.
		/// </param>
		/// <param name="message">
		/// Error message
		/// </param>
		protected ErrorBase( FileLocation loc, IReadOnlyList<ScreenId> screens, FormattableString message )
		{
			Location = loc;
			RawMessage = message;
			Screens = screens;
		}


		/// <summary>
		/// Add a detail to the error object
		/// </summary>
		/// <param name="detail">Error detail to add</param>
		public void AddDetail( ErrorDetail detail )
		{
			m_details.Add( detail );
		}

		/// <summary>
		/// The unformatted message used to create the final message.
		/// </summary>
		public FormattableString RawMessage { get; }

		/// <summary>
		/// The Screen for the code viewer - this lists the Screens (tabs) that should be opened for
		/// the error (and the main file first).
		/// </summary>
		public IReadOnlyList<ScreenId> Screens { get; set; } = Array.Empty<ScreenId>();

		/// <inheritdoc />
		public override bool Equals( object obj )
		{
			return Equals( obj as ErrorBase );
		}

		/// <inheritdoc />
		public bool Equals( ErrorBase? other )
		{
			if( other is null )
			{
				return false;
			}

			// Messages are compared through FormattableStringComparer, so the format and arguments
			// count, not just the rendered text.
			if( !FormattableStringComparer.Instance.Equals( RawMessage, other.RawMessage ) )
			{
				return false;
			}

			if( !Location.Equals( other.Location ) )
			{
				return false;
			}

			// Details must match in count and in order; the same details in another order are
			// unequal.
			if( other.m_details.Count != m_details.Count )
			{
				return false;
			}

			for( var i = 0; i < m_details.Count; i++ )
			{
				if( !m_details[ i ].Equals( other.m_details[ i ] ) )
				{
					return false;
				}
			}

			return true;
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			var hc = new HashCode();
			// The hash uses the same comparer as Equals, so equal raw messages hash alike.
			hc.Add( FormattableStringComparer.Instance.GetHashCode( RawMessage ) );
			hc.Add( Location );
			foreach( var item in m_details )
			{
				hc.Add( item );
			}

			return hc.ToHashCode();
		}

		/// <summary>
		/// Includes the location details as an argument in a path. Note that is assumes the formatting in the error message
		/// begins with '{0}' and includes nothing else.
		/// </summary>
		///
		/// <remarks>This should be used for the error message part where the destructuring for args happens, not in the final, overall
		/// message, otherwise it will work in GUIs like WPF that process that mechanism to find links and display in a navigable
		/// manner, but will show up as just standard text in things like the command line and log.  The exception is in custom error
		/// handlers, like the VSCode error parser, which may need the location details without formatting to make it work..</remarks>
		public static FormattableString IncludeLocationAsArgument( ErrorBase error )
		{
			if( error.Location.IsEmpty )
			{
				return error.RawMessage;
			}

			// Only errors with a location link pass a link object; others pass the plain location
			// as the argument.
			var locationlink = error.HasLocationLink ? error.Location.ToLink() : (object)error.Location;

			FormattableString locationArg = $"{locationlink}: ";
			// The location goes first as its own argument, e.g. "{0}: " followed by the original
			// message.
			return locationArg.Concat( error.RawMessage );
		}
	}
}
