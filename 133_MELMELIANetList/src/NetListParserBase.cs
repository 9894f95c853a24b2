/*
 * Base for netlist parsers that fills an NCBoard with components, nets and pins while collecting
 * BOM data and warnings. Parse stores the IO context, file name and board, and the helpers later
 * read Board and Filename, so Parse runs before any helper. The component, net and pin helpers
 * look an item up on the board and add a new one only when the lookup yields null. BOM entries and
 * both warning lists are created lazily, and the public getters return empty or Null values until
 * something has been recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;


namespace MELMELIA.NetList
{
	public abstract class NetListParserBase : INetListParser, IDisposable
	{
		#region Non-public member variables

		/// <summary>
		/// Stays null until BomBuilder is first read; until then BomData reports
		/// NetlistBomData.Null.
		/// </summary>
		private NetlistBomData.Builder m_bomBuilder;
		private BomFieldFactory m_bomFields;

		/// <summary>
		/// Both lists stay null until the first warning of their kind, and the getters then return
		/// an empty sequence.
		/// </summary>
		private List<Warning> m_projectWarnings;
		private List<Warning> m_parserWarnings;

		#endregion

		#region Abstract members

		public abstract string FormatDescription { get; }

		#endregion

		#region Public members

		protected NetListParserBase()
		{
		}

		#endregion

		#region Protected members

		protected IIoContext IoContext { get; private set; }

		protected string Filename { get; private set; }

		protected NCBoard Board { get; private set; }
		#endregion

		#region INetListParser Members


		public virtual bool IsBomCapable => false;

		/// <summary>
		/// Build runs on each read, so the result holds whatever entries have been added so far.
		/// </summary>
		public virtual NetlistBomData BomData => m_bomBuilder?.Build() ?? NetlistBomData.Null;

		public virtual IEnumerable<Warning> ProjectWarnings => m_projectWarnings ?? Enumerable.Empty<Warning>();

		public virtual IEnumerable<Warning> ParserWarnings => m_parserWarnings ?? Enumerable.Empty<Warning>();

		public virtual IEnumerable<MelmeliaFile> AuxiliaryFiles => Enumerable.Empty<MelmeliaFile>();

		public virtual string SourcePath => null;


		/// <summary>
		/// Only stores the inputs; the component, net, pin and warning helpers depend on Board and
		/// Filename set here.
		/// </summary>
		public virtual void Parse(IIoContext ioContext, string filename, NCBoard board)
		{
			IoContext = ioContext;
			Filename = filename;
			Board = board;
		}

		#region IDisposable Members

		public void Dispose() => Dispose(true);

		protected virtual void Dispose(bool disposing) { }

		#endregion

		#region INetListParser Members


		/// <summary>
		/// Always reports an empty collection and ignores any assignment.
		/// </summary>
		public ArgumentCollection Arguments
		{
			get => ArgumentCollection.Empty;
			set { }
		}

		#endregion
		#endregion

		#region Non-public members
		#region Protected members
		protected NetlistBomData.Builder BomBuilder => m_bomBuilder ?? (m_bomBuilder = new NetlistBomData.Builder());

		protected BomFieldFactory BomFields => m_bomFields ?? (m_bomFields = new BomFieldFactory());

		/// <summary>
		/// Unlike GetComponent, a null or empty reference throws ParseException, and created tells
		/// the caller whether the component was newly added to the board.
		/// </summary>
		protected NCComponent TryCreateComponent(string reference, out bool created)
		{
			if (string.IsNullOrEmpty(reference))
			{
				throw new ParseException($"Cannot create a component without a name.");
			}

			NCComponent comp = Board.GetComponent(reference);
			if (comp == null)
			{
				created = true;
				return Board.AddComponent(new NCComponent(reference));
			}
			else
			{
				created = false;
				return comp;
			}
		}

		protected virtual NCComponent GetComponent(string reference)
		{
			NCComponent comp = Board.GetComponent(reference);
			return comp ?? Board.AddComponent(new NCComponent(reference));
		}

		protected virtual NCComponent GetComponent(string reference, string type) => GetComponent(reference, type, "");

		/// <summary>
		/// A null argument throws; when type and value are both empty no BOM entry is recorded,
		/// e.g. GetComponent("R1", "") only finds or adds R1.
		/// </summary>
		protected virtual NCComponent GetComponent(string reference, string type, string value)
		{
			if (reference == null || type == null || value == null)
			{
				throw new ArgumentNullException();
			}

			NCComponent comp = GetComponent(reference);

			if (type.Length > 0 || value.Length > 0)
			{
				SetBom(comp, type, value);
			}

			return comp;
		}

		protected void SetBom(NCComponent cpt, string description = null, string value = null)
		{
			Guard.AgainstNull(cpt, nameof(cpt));
			// An entry is added only when at least one part is non-empty; description "Resistor"
			// with a null value gives an entry holding only the description.
			if (!string.IsNullOrEmpty(description) || !string.IsNullOrEmpty(value))
			{
				var builder = new ComponentBomData.Builder();
				if (description?.Length > 0)
				{
					builder.AddDescription(description);
				}
				if (value?.Length > 0)
				{
					builder.AddValue(value);
				}
				// The entry is keyed by the component's reference.
				BomBuilder.Add(cpt.Reference, builder.Build());
			}
		}

		protected virtual NCNet GetNet(string name)
		{
			// When the name lookup yields null, a new net is created and added to the board.
			return Board.Nets[name] ?? Board.AddNet(new NCNet(name, false));
		}

		protected virtual NCPin CreatePin(NCNet net, string compRef, string pinNum)
		{
			NCComponent comp = GetComponent(compRef);
			return CreatePin(net, comp, pinNum);
		}

		/// <summary>
		/// Finds or creates the pin, then joins it to the net; a failed join becomes a parser
		/// warning, not an exception.
		/// </summary>
		protected virtual NCPin CreatePin(NCNet net, NCComponent comp, string pinNum)
		{
			NCPin pin = CreatePin(comp, pinNum);
			AddPinToNet(net, pin);
			return pin;
		}


		protected NCPin CreatePin(string compRef, string pinNum)
		{
			NCComponent comp = GetComponent(compRef);
			return CreatePin(comp, pinNum);
		}

		protected NCPin CreatePin(NCComponent comp, string pinNum)
		{
			NCPin pin;
			// An existing pin with the same number on the component is reused rather than
			// duplicated.
			if ((pin = comp.Pins[pinNum]) == null)
			{
				pin = comp.AddPin(new NCPin(pinNum));
			}
			return pin;
		}

		protected virtual NCPin CreateNotConnectedPin(string compRef, string pinNum)
		{
			NCComponent comp = GetComponent(compRef);
			return CreateNotConnectedPin(comp, pinNum);
		}

		/// <summary>
		/// A missing pin is added as not connected; an existing pin is returned only if its net is
		/// NoConnect, otherwise, including a pin with no net, ParseException is thrown.
		/// </summary>
		protected virtual NCPin CreateNotConnectedPin(NCComponent comp, string pinNum)
		{
			NCPin foundPin = comp.Pins[pinNum];
			if (foundPin == null)
			{
				return comp.AddNotConnectedPin(new NCPin(pinNum));
			}
			if (foundPin.Net?.Category == NetCategory.NoConnect)
			{
				return foundPin;
			}
			throw new ParseException($"Pin {comp.Reference}.{pinNum} already exists on {comp.DisplayName}");
		}

		protected void AddPinToNet(NCNet net, NCPin pin)
		{
			Error error = net.AddPin(pin);
			if (error != null)
			{
				CreateParserWarning($"Failed to add pin {pin.DisplayName} to net '{net.Name}': {error.Message}");
			}
		}

		/// <summary>
		/// Project and parser warnings go to separate lists, but both use the current Filename as
		/// their location.
		/// </summary>
		protected void CreateProjectWarning(FormattableString message)
		{
			if (m_projectWarnings == null)
			{
				m_projectWarnings = new List<Warning>();
			}
			m_projectWarnings.Add(new Warning(new FileLocation(Filename), message));
		}

		protected void CreateParserWarning(FormattableString message)
		{
			if (m_parserWarnings == null)
			{
				m_parserWarnings = new List<Warning>();
			}
			m_parserWarnings.Add(new Warning(new FileLocation(Filename), message));
		}
		#endregion

		#endregion
	}
}
