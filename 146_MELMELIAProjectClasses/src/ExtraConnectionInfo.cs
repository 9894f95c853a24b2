using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using MELMELIA.Collections;

namespace MELMELIA.ProjectClasses
{
	/// <summary>
	/// Key returns Reference, so an instance can be stored in a CaselessStringKeyCollection by its
	/// reference.
	/// </summary>
	[XmlType( "Connection" )]
	public class ExtraConnectionInfo : IHasKey
	{
		#region fields/properties

		[DebuggerBrowsable( DebuggerBrowsableState.Never )]
		string m_reference;
		/// <summary>
		/// Get ot set the reference to the connection.
		/// </summary>
		[XmlAttribute]
		public String Reference
		{
			[DebuggerStepThrough]
			get { return m_reference; }
			set { m_reference = value; }
		}

		[DebuggerBrowsable( DebuggerBrowsableState.Never )]
		string m_note = string.Empty;
		/// <summary>
		/// Get or set the note of the connection.
		/// </summary>
		[DefaultValue( "" )]
		public String Note
		{
			[DebuggerStepThrough]
			get { return m_note; }
			set { m_note = value; }
		}

		/// <summary>
		/// Implementation of IHasKey interface
		/// </summary>
		[XmlIgnore]
		public string Key => Reference;
		#endregion

		public ExtraConnectionInfo() { }

		public ExtraConnectionInfo( String connectionReference )
		{
			Reference = connectionReference;
		}

		/// <summary>
		/// Order matters: ("A","B") gives "A+B", which differs from "B+A". A "+" inside either part
		/// makes the result ambiguous.
		/// </summary>
		public static string CreateConnectionReference( string connectFrom, string connectTo )
		{
			return connectFrom + "+" + connectTo;
		}
	}
}
