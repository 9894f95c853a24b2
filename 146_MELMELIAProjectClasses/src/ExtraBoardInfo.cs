using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using MELMELIA.Collections;
using MELMELIA.ProjectClasses.SchematicViewer;

namespace MELMELIA.ProjectClasses
{
	/// <summary>
	/// Stores various information about a single board from the project.
	/// </summary>
	[XmlType( "Board" )]
	public class ExtraBoardInfo : IHasKey
	{
		#region fields/properties

		/// <summary>
		/// References of the devices on the board that cannot be probed.
		/// </summary>
		[XmlArray( "UnprobeableDevices" )]
		public List<string> UnprobeableDevices { get; } = new List<string>();

		/// <summary>
		/// Get or set the name of the board.
		/// A valid name is one that is not null or empty string
		/// </summary>
		[XmlAttribute]
		public String Name { get; set; }

		/// <summary>
		/// Get or set the description of the board.
		/// This "description" is just a string containing terse notes, or extended to longer descriptions for the board.
		/// </summary>
		public String Description { get; set; }

		/// <summary>
		/// Get or set the path of the netlist file for the board.
		/// </summary>
		[XmlElement( "NetListPath" )]
		public String Obsolete_NetListPath { get; set; }

		/// <summary>
		/// Get or set the inforamtion for the unique devices of the board.
		/// </summary>
		public CaselessStringKeyCollection<ExtraDeviceInfo> Devices { get; set; }

		/// <summary>
		/// Get or set the information for the connections of the board.
		/// </summary>
		public CaselessStringKeyCollection<ExtraConnectionInfo> Connections { get; set; }

		/// <summary>
		/// Get or set the information for the BOM data of the board.
		/// </summary>
		public ProjectBomParameters BomInfo { get; set; }

		/// <summary>
		/// Bool indicating whether the import process generated the netlist from the BOM partnums - e.g. Intel
		/// or Altera devices with no HDL update.
		/// </summary>
		public bool GeneratedNetlist { get; set; }

		/// <summary>
		/// Paths to schematic files for the project
		/// </summary>
		public SerializableList<String> SchematicFiles { get; set; }

		/// <summary>
		/// Metadata for schematic pages
		/// </summary>
		public SchematicInfo SchematicInfo { get; set; }

		/// <summary>
		/// Get or set the stored info about the constant pins.
		/// </summary>
		public CaselessStringKeyCollection<ExtraConstantPinInfo> ConstantPins { get; set; }

		/// <summary>
		/// Get or set whether the <see cref="UnprobeableDevices"/> have been set.
		/// </summary>
		[DefaultValue(false)]
		public bool UnprobeableDevicesSet { get; set; }

		/// <summary>
		/// Implementation of IHasKey interface
		/// </summary>
		[XmlIgnore]
		public string Key => Name;
		#endregion

		/// <summary>
		/// A null name leaves Key null until Name is set, for example by deserialization.
		/// </summary>
		public ExtraBoardInfo()
			: this( null, string.Empty )
		{
		}

		public ExtraBoardInfo( string name )
			: this( name, string.Empty )
		{
		}

		/// <summary>
		/// Every collection is created here, so no property starts out null.
		/// </summary>
		public ExtraBoardInfo( string name, string desc )
		{
			Name = name;
			Description = desc;
			Devices = new CaselessStringKeyCollection<ExtraDeviceInfo>();
			Connections = new CaselessStringKeyCollection<ExtraConnectionInfo>();
			BomInfo = new ProjectBomParameters();
			SchematicFiles = new SerializableList<String>();
			SchematicInfo = new SchematicInfo();
			ConstantPins = new CaselessStringKeyCollection<ExtraConstantPinInfo>();
		}

		/// <summary>
		/// Devices, Connections and ConstantPins get new collections, but BomInfo is shared with
		/// this instance rather than copied through its Clone.
		/// </summary>
		public ExtraBoardInfo Clone()
		{
			// UnprobeableDevices, GeneratedNetlist, SchematicFiles, SchematicInfo and
			// UnprobeableDevicesSet are not copied; the clone gets fresh defaults for them.
			return new ExtraBoardInfo( Name, Description )
			{
				Devices = new CaselessStringKeyCollection<ExtraDeviceInfo>( Devices ),
				Connections = new CaselessStringKeyCollection<ExtraConnectionInfo>( Connections ),
				BomInfo = this.BomInfo,
				ConstantPins = new CaselessStringKeyCollection<ExtraConstantPinInfo>( ConstantPins ),
				Obsolete_NetListPath = this.Obsolete_NetListPath
			};
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
