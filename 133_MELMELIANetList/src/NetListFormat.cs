using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.NetList.Importers;

namespace MELMELIA.NetList
{
	/// <summary>
	/// The netlist formats a board's netlist file can be in. Invalid, Unknown, AutoDetect and
	/// Dynamic name no format of their own; OdbPlusPlus, Pads2007Verilog, Seica and SpeaCsv have no reader here.
	/// </summary>
	public enum NetListFormat
	{
		[Description("Invalid")] Invalid,
		[Description("Unknown")] Unknown,
		[Description("Auto-detect")] AutoDetect,
		[Description("Dynamic")] Dynamic,
		[Description("Allegro")] Allegro,
		[Description("Allegro report")] AllegroReport,
		[Description("Board Station")] BoardStation,
		[Description("Board Station neutral")] BoardStationNeutral,
		[Description("CADSTAR")] CadStar,
		[Description("CADSTAR Connection Check Report")] CadStarConnectionCheck,
		[Description("CADSTAR Connection Check Report 2")] CadStarConnectionCheck2,
		[Description("CADSTAR netlist report")] CadStarNetlistReport,
		[Description("Cadence Design Entry")] CadenceDesignEntry,
		[Description("Cadence expanded")] CadenceExpanded,
		[Description("CadlusOne")] CadlusOne,
		[Description("Cadnetix")] Cadnetix,
		[Description("Cadvance")] Cadvance,
		[Description("Calay")] Calay,
		[Description("Calay90")] Calay90,
		[Description("CAMCAD")] CamCad,
		[Description("CAMCAD net listing")] CamCadNetListing,
		[Description("Concise")] Concise,
		[Description("Corelis")] Corelis,
		[Description("Cylelor")] Cylelor,
		[Description("Cylelor 2")] Cylelor2,
		[Description("EESchema Netlist")] EESchema,
		[Description("EPCWin")] EPCWin,
		[Description("Eagle")] Eagle,
		[Description("Eagle XML")] EagleXml,
		[Description("Easy-PC")] EasyPC,
		[Description("Easy-PC native")] EasyPcNative,
		[Description("EmTest nets")] EmTestNets,
		[Description("EmTest pins")] EmTestPins,
		[Description("Evita")] Evita,
		[Description("Expedition AUG")] ExpeditionAug,
		[Description("Expedition")] Expedition,
		[Description("Expedition unknown")] ExpeditionUnknown,
		[Description("Expedition unknown 2")] ExpeditionUnknown2,
		[Description("FabMaster")] FabMaster,
		[Description("FabMaster part pins list")] FabMasterPartPinsList,
		[Description("IPC-2581")] Ipc2581,
		[Description("IPC-D-356A")] IpcD356A,
		[Description("ISIS Schematic Description")] IsisSdf,
		[Description("JTAG Technologies")] JtagTech,
		[Description("KiCad")] KiCad,
		[Description("Lordalia CR5000")] LordaliaCR5000,
		[Description("Lordalia CCF")] LordaliaCcf,
		[Description("Lordalia System Designer")] LordaliaSystemDesigner,
		[Description("Lordalia Visula network list")] LordaliaVisulaNetworkList,
		[Description("Mentor nets")] MentorNets,
		[Description("Mozaix")] Mozaix,
		[Description("Multiwire")] Multiwire,
		[Description("Node list")] NodeList,
		[Description("ODB++")] OdbPlusPlus,
		[Description("OrCAD netlist")] OrcadNetlist,
		[Description("OrCAD unknown")] OrcadUnknown,
		[Description("OrCAD wire list")] OrcadWireList,
		[Description("PADS net status report")] PadsNetStatusReport,
		[Description("PADS 2007 Verilog")] Pads2007Verilog,
		[Description("P-CAD")] Pcad,
		[Description("P-CAD NLT")] PcadNlt,
		[Description("Racal")] Racal,
		[Description("Repair services")] RepairServices,
		[Description("ScanWorks")] ScanWorks,
		[Description("Schematic net listing")] SchematicNetListing,
		[Description("Seetrax")] Seetrax,
		[Description("Seica NOD ASCII netlist")] Seica,
		[Description("SFX T1")] SfxT1,
		[Description("SPEA CSV")] SpeaCsv,
		[Description("Ultiboard")] Ultiboard,
		[Description("Ulticap")] Ulticap,
		[Description("Unicam")] Unicam,
		[Description("Unknown 2")] Unknown2,
		[Description("Unknown 4")] Unknown4,
		[Description("Unknown 5")] Unknown5,
		[Description("Unknown 6")] Unknown6,
		[Description("Unknown 7")] Unknown7,
		[Description("Unknown 8")] Unknown8,
		[Description("Unknown 9")] Unknown9,
		[Description("CSV")] UnknownCsv,
		[Description("FIF")] UnknownFif,
		[Description("Layout")] UnknownLayout,
		[Description("Listing")] UnknownListing,
		[Description("Net list")] UnknownNetList,
		[Description("Net/reference list")] UnknownNetRefDes,
		[Description("Node list 2")] UnknownNodeList,
		[Description("TTT")] UnknownTtt,
		[Description("Vectron")] Vectron,
		[Description("Vutrax")] Vutrax,
		[Description("MELMELIA XML")] XmlNetList,
		[Description("Xpedition unknown")] XpeditionUnknown,
	}

	public static class NetlistFormatExtensions
	{
		public static string GetDescription(this NetListFormat format)
		{
			FieldInfo field = typeof(NetListFormat).GetField(format.ToString());
			return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? format.ToString();
		}

		/// <summary>
		/// True for formats that carry the board layout as well as the netlist (ODB++).
		/// </summary>
		public static bool HasLayout(this NetListFormat format)
		{
			return format == NetListFormat.OdbPlusPlus;
		}

		/// <summary>
		/// True where a reader for the format exists here.
		/// </summary>
		public static bool IsParseable(this NetListFormat format)
		{
			return NewParser(format) != null;
		}

		/// <summary>
		/// A format of its own, as opposed to Invalid, Unknown, AutoDetect and Dynamic.
		/// </summary>
		public static bool IsOriginal(this NetListFormat format)
		{
			return format > NetListFormat.Dynamic;
		}

		public static INetListParser CreateParser(this NetListFormat format)
		{
			INetListParser parser = NewParser(format);
			if (parser == null)
			{
				throw new NotSupportedException($"No reader for the {format.GetDescription()} netlist format.");
			}
			if (parser is ImporterBase importer)
			{
				importer.Format = format;
			}
			return parser;
		}

		private static INetListParser NewParser(NetListFormat format)
		{
			switch (format)
			{
				case NetListFormat.Allegro: return new AllegroImporter();
				case NetListFormat.AllegroReport: return new AllegroReportImporter();
				case NetListFormat.BoardStation: return new BoardStationImporter();
				case NetListFormat.BoardStationNeutral: return new BoardStationNeutralImporter();
				case NetListFormat.CadStar: return new CadStarImporter();
				case NetListFormat.CadStarConnectionCheck: return new CadStarConnectionCheckImporter();
				case NetListFormat.CadStarConnectionCheck2: return new CadStarConnectionCheck2Importer();
				case NetListFormat.CadStarNetlistReport: return new CadStarNetlistReportImporter();
				case NetListFormat.CadenceDesignEntry: return new CadenceDesignEntryImporter();
				case NetListFormat.CadenceExpanded: return new CadenceExpandedImporter();
				case NetListFormat.CadlusOne: return new CadlusOneImporter();
				case NetListFormat.Cadnetix: return new CadnetixImporter();
				case NetListFormat.Cadvance: return new CadvanceImporter();
				case NetListFormat.Calay: return new CalayImporter();
				case NetListFormat.Calay90: return new Calay90Importer();
				case NetListFormat.CamCad: return new CamCadImporter();
				case NetListFormat.CamCadNetListing: return new CamCadNetListingImporter();
				case NetListFormat.Concise: return new ConciseImporter();
				case NetListFormat.Corelis: return new CorelisImporter();
				case NetListFormat.Cylelor: return new CylelorImporter();
				case NetListFormat.Cylelor2: return new Cylelor2Importer();
				case NetListFormat.EESchema: return new EESchemaImporter();
				case NetListFormat.EPCWin: return new EPCWinImporter();
				case NetListFormat.Eagle: return new EagleImporter();
				case NetListFormat.EagleXml: return new EagleXmlImporter();
				case NetListFormat.EasyPC: return new EasyPCImporter();
				case NetListFormat.EasyPcNative: return new EasyPcNativeImporter();
				case NetListFormat.EmTestNets: return new EmTestNetsImporter();
				case NetListFormat.EmTestPins: return new EmTestPinsImporter();
				case NetListFormat.Evita: return new EvitaImporter();
				case NetListFormat.ExpeditionAug: return new ExpeditionAugImporter();
				case NetListFormat.Expedition: return new ExpeditionImporter();
				case NetListFormat.ExpeditionUnknown: return new ExpeditionUnknownImporter();
				case NetListFormat.ExpeditionUnknown2: return new ExpeditionUnknown2Importer();
				case NetListFormat.FabMaster: return new FabMasterImporter();
				case NetListFormat.FabMasterPartPinsList: return new FabMasterPartPinsListImporter();
				case NetListFormat.Ipc2581: return new Ipc2581Importer();
				case NetListFormat.IpcD356A: return new IpcD356AImporter();
				case NetListFormat.IsisSdf: return new IsisSdfImporter();
				case NetListFormat.JtagTech: return new JtagTechImporter();
				case NetListFormat.KiCad: return new KiCad.KiCadParser();
				case NetListFormat.LordaliaCR5000: return new LordaliaCR5000Importer();
				case NetListFormat.LordaliaCcf: return new LordaliaCcfImporter();
				case NetListFormat.LordaliaSystemDesigner: return new LordaliaSystemDesignerImporter();
				case NetListFormat.LordaliaVisulaNetworkList: return new LordaliaVisulaNetworkListImporter();
				case NetListFormat.MentorNets: return new MentorNetsImporter();
				case NetListFormat.Mozaix: return new MozaixImporter();
				case NetListFormat.Multiwire: return new MultiwireImporter();
				case NetListFormat.NodeList: return new NodeListImporter();
				case NetListFormat.OrcadNetlist: return new OrcadNetlistImporter();
				case NetListFormat.OrcadUnknown: return new OrcadUnknownImporter();
				case NetListFormat.OrcadWireList: return new OrcadWireListImporter();
				case NetListFormat.PadsNetStatusReport: return new PadsNetStatusReportImporter();
				case NetListFormat.Pcad: return new PcadImporter();
				case NetListFormat.PcadNlt: return new PcadNltImporter();
				case NetListFormat.Racal: return new RacalImporter();
				case NetListFormat.RepairServices: return new RepairServicesImporter();
				case NetListFormat.ScanWorks: return new ScanWorksImporter();
				case NetListFormat.SchematicNetListing: return new SchematicNetListingImporter();
				case NetListFormat.Seetrax: return new SeetraxImporter();
				case NetListFormat.SfxT1: return new SfxT1Importer();
				case NetListFormat.Ultiboard: return new UltiboardImporter();
				case NetListFormat.Ulticap: return new UlticapImporter();
				case NetListFormat.Unicam: return new UnicamImporter();
				case NetListFormat.Unknown2: return new Unknown2Importer();
				case NetListFormat.Unknown4: return new Unknown4Importer();
				case NetListFormat.Unknown5: return new Unknown5Importer();
				case NetListFormat.Unknown6: return new Unknown6Importer();
				case NetListFormat.Unknown7: return new Unknown7Importer();
				case NetListFormat.Unknown8: return new Unknown8Importer();
				case NetListFormat.Unknown9: return new Unknown9Importer();
				case NetListFormat.UnknownCsv: return new UnknownCsvImporter();
				case NetListFormat.UnknownFif: return new UnknownFifImporter();
				case NetListFormat.UnknownLayout: return new UnknownLayoutImporter();
				case NetListFormat.UnknownListing: return new UnknownListingImporter();
				case NetListFormat.UnknownNetList: return new UnknownNetListImporter();
				case NetListFormat.UnknownNetRefDes: return new UnknownNetRefDesImporter();
				case NetListFormat.UnknownNodeList: return new UnknownNodeListImporter();
				case NetListFormat.UnknownTtt: return new UnknownTttImporter();
				case NetListFormat.Vectron: return new VectronImporter();
				case NetListFormat.Vutrax: return new VutraxImporter();
				case NetListFormat.XmlNetList: return new XmlNetListImporter();
				case NetListFormat.XpeditionUnknown: return new XpeditionUnknownImporter();
				default: return null;
			}
		}
	}

	/// <summary>
	/// Works out a netlist file's format by reading it with each reader in turn: the first that
	/// reads it without error into a board with components or nets names the format.
	/// </summary>
	public static class Identifier
	{
		public static NetListFormat Identify(string filename)
		{
			string fullPath = Path.GetFullPath(filename);
			return Identify(new BaseIoContext(Path.GetDirectoryName(fullPath)), Path.GetFileName(fullPath));
		}

		/// <summary>
		/// Throws IOException when the file cannot be read; Unknown when no reader takes it.
		/// </summary>
		public static NetListFormat Identify(IIoContext ioContext, string filename)
		{
			if (string.IsNullOrEmpty(filename))
			{
				return NetListFormat.Invalid;
			}
			if (!ioContext.Access(filename, AccessMode.Exists, true))
			{
				throw new FileNotFoundException($"{filename}: File not found.", filename);
			}

			foreach (NetListFormat format in Enum.GetValues(typeof(NetListFormat)).Cast<NetListFormat>().Where(f => f.IsParseable()))
			{
				var board = new NCCircuit().AddNewBoard("identify");
				using (INetListParser parser = format.CreateParser())
				{
					try
					{
						parser.Parse(ioContext, filename, board);
					}
					catch (Exception e) when (!(e is IOException))
					{
						continue;
					}
				}
				if (board.Components.Any() || board.Nets.Any())
				{
					return format;
				}
			}
			return NetListFormat.Unknown;
		}
	}
}
