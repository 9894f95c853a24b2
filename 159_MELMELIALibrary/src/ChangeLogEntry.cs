/*
 * Holds one version's change description for a library file. It converts to and from database
 * entities and serializes to XML with the version written as a two-part attribute.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using MELMELIA.Library.DataAccess;

namespace MELMELIA.Library
{
	public class ChangeLogEntry
	{
		[XmlIgnore]
		public long FileId { get; set; }

		[XmlAttribute("Version")]
		public string _Version
		{
			// Only major.minor is written, e.g. version 1.2.3 becomes "1.2".
			get { return Version?.ToString(2); }
			set { Version = ParseVersion(value); }
		}

		[XmlIgnore]
		public Version Version { get; set; }

		[XmlElement]
		public string Description { get; set; }

		public ChangeLogEntry()
		{
		}

		public ChangeLogEntry(Version version, string description)
		{
			Version = version;
			Description = description ?? throw new ArgumentNullException(nameof(description));
		}

		internal ChangeLogEntry(ChangeLogEntity row) : this(row.Version, row.Description)
		{
			FileId = row.FileId;
		}

		internal ChangeLogEntity ToEntity()
		{
			// Version can be null after XML deserialization, because ParseVersion maps a null
			// attribute to null.
			if (Version == null)
			{
				throw new InvalidOperationException("No version defined for a ChangeLogEntry");
			}

			return new ChangeLogEntity
			{
				FileId = FileId,
				Version = Version,
				Description = Description
			};
		}

		private static Version ParseVersion(string value)
		{
			if (value == null)
			{
				return null;
			}

			try
			{
				var ver = new Version(value);
				// A value such as "1.2.3" is rejected; "1.2" leaves Build at -1 and passes.
				if (ver.Build != -1)
				{
					throw new XmlException("Invalid version; file versions only have two parts");
				}
				return ver;
			}
			catch (ArgumentException ex)
			{
				// Parse failures from Version are rethrown as XmlException, so a bad attribute
				// surfaces as an XML error.
				throw new XmlException(ex.Message, ex.InnerException);
			}
			catch (FormatException ex)
			{
				throw new XmlException(ex.Message, ex.InnerException);
			}
			catch (OverflowException ex)
			{
				throw new XmlException(ex.Message, ex.InnerException);
			}
		}

		public override string ToString()
		{
			return $"{Version}: {Description}";
		}
	}
}
