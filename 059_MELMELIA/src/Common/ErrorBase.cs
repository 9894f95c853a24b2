/*
 * Holds an error or warning's message text, file location, related screens and a list of attached
 * details, and builds display text from them. Message prefixes the text with the location only
 * when that location is not empty, and FormattedMessage adds one indented line per detail.
 * Equality and hashing use the message text, the location and the details. Screens and the format
 * arguments are not part of equality.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace MELMELIA.Common
{
	public abstract class ErrorBase : EventArgs
	{
		private readonly string m_message;
		private readonly FileLocation m_loc;
		private readonly List<object> m_args = new List<object>();
		private readonly string m_format;
		private IEnumerable<ScreenId> m_screens = new ScreenId[] { };
		private List<ErrorDetail> m_details = new List<ErrorDetail>();
		
		public FileLocation Location
		{
			get { return m_loc; }
		}

		public IEnumerable<ScreenId> Screens
		{
			get { return m_screens; }
			set { m_screens = value; }
		}
		
		public string FormattedMessage
		{
			get
			{
				StringBuilder sb = new StringBuilder(Message);
				if (m_details != null)
				{
					foreach (var detail in m_details)
					{
						sb.Append("\n    ").Append(detail.FormattedMessage);
					}
				}
				return sb.ToString();
			}
		}

		public virtual string Message
		{
			get
			{
				FileLocation thisLoc = Location;
				if (!thisLoc.IsEmpty)
				{
					// For example, the location's text followed by ": " and then the bare message.
					return Location.ToString() + ": " + BareMessage;
				}
				else
				{
					return BareMessage;
				}
			}
		}

		public string BareMessage { get { return m_message; } }

		public ReadOnlyCollection<ErrorDetail> Details
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_details.AsReadOnly(); }
		}

		public virtual bool HasLocationLink { get { return false; } }

		public List<object> MessageArgs { get { return m_args; } }
		public string MessageFormat { get { return m_format; } }

		public ErrorBase(FileLocation loc, string format, params object[] args)
			: this(loc, Enumerable.Empty<ScreenId>(), format, args)
		{
		}

		public ErrorBase(FileLocation loc, IEnumerable<ScreenId> screens, string format, params object[] args)
		{
			this.m_loc = loc;
			// The message is formatted once, here. The format and the arguments are also kept, so
			// MessageFormat and MessageArgs can be read later, for example by
			// Warning.GetUniqueIdentifier.
			this.m_message = string.Format(format, args);
			this.m_format = format;
			this.m_args = args.ToList();
			this.m_screens = screens;
		}
		
		public ErrorBase(FileLocation loc, string message)
			: this(loc, Enumerable.Empty<ScreenId>(), message)
		{
		}

		/// <summary>
		/// With this overload, MessageArgs stays an empty list and MessageFormat stays null,
		/// because the text never went through string.Format.
		/// </summary>
		public ErrorBase(FileLocation loc, IEnumerable<ScreenId> screens, string message)
		{
			this.m_loc = loc;
			this.m_message = message;
			this.m_screens = screens;
		}

		public void AddDetail(ErrorDetail detail)
		{
			m_details.Add(detail);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as ErrorBase);
		}

		public bool Equals(ErrorBase other)
		{
			if (other == null) return false;
			
			if (m_message != other.m_message) return false;
			if (!m_loc.Equals(other.m_loc)) return false;
			
			// Details must match pairwise and in the same order. Two errors whose details are
			// equal but ordered differently are not equal.
			if (other.Details.Count != Details.Count) return false;
			
			for (int i = 0; i < Details.Count; i++) 
			{
				if (!Details[i].Equals(other.Details[i])) return false;
			}
			
			return true;
		}

		public override int GetHashCode()
		{
			// XOR ignores the order of the details. Errors that differ only in detail order
			// therefore hash alike, which still agrees with the stricter Equals.
			int hash = m_message.GetHashCode() ^ m_loc.GetHashCode();
			foreach (var d in m_details)
			{
				hash ^= d.GetHashCode();
			}
			return hash;
		}
	}
}
