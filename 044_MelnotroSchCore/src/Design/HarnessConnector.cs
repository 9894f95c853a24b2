/*
 * Harness connector that keeps one output point outside its entry list and any number of harness
 * entries inside it. GetPinsBase, GetObjects, GetObject and GetPinBase merge the output in front
 * of the entries. Because of that, the base move, rotate, mirror and snapping code, which walks
 * GetPinsBase, also transforms the output. GetHarnessEntries and GetHarnessEntry skip these
 * overrides and see only the entries. Every constructor makes this connector the owner of the
 * output, and the output needs that owner to report its harness type.
 */
namespace Melnotro.Sch.Core.Design
{
	using System.Collections.Generic;
	using System.Linq;
	using RT_SchDataModel;

	/// <summary>
	/// Represents a rectangular object that contains <see cref="HarnessConnectorOutput"/> and zero, one or many <see cref="HarnessEntry"/> instances.
	/// <see cref="HarnessConnector"/> owns input/output objects.
	/// </summary>
	public class HarnessConnector : EntryContainer, IHasHarnessType
	{
		private readonly string harnessType;

		private readonly HarnessConnectorOutput harnessConnectorOutput;

		/// <summary>
		/// Gets Container coordinates and size relevant data backed from SCH server.
		/// </summary>
		public new ISchDataHarnessConnector? SchData => base.SchData as ISchDataHarnessConnector;

		public HarnessConnector(
			Layer2Id id,
			string harnessType,
			HarnessConnectorOutput harnessConnectorOutput)
			: base(id)
		{
			this.harnessType = harnessType;
			this.harnessConnectorOutput = harnessConnectorOutput;
			this.harnessConnectorOutput.SetOwner(this);
		}

		public HarnessConnector(
			Layer2Id id,
			string harnessType,
			HarnessConnectorOutput harnessConnectorOutput,
			List<HarnessEntry> harnessEntries)
			: base(id)
		{
			this.harnessType = harnessType;
			this.harnessConnectorOutput = harnessConnectorOutput;
			this.harnessConnectorOutput.SetOwner(this);
			foreach (HarnessEntry entry in harnessEntries)
			{
				this.AddPinBase(entry);
			}
		}

		public HarnessConnector(HarnessConnector harnessConnector)
			: base(harnessConnector)
		{
			this.harnessType = harnessConnector.harnessType;
			// The copy gets its own output and entry objects. The base copy constructor starts
			// with an empty pin list, which the loop below refills.
			this.harnessConnectorOutput = new HarnessConnectorOutput(harnessConnector.harnessConnectorOutput);
			this.harnessConnectorOutput.SetOwner(this);
			foreach (PinBase pinBase in harnessConnector.GetHarnessEntries())
			{
				this.AddPinBase(new HarnessEntry(pinBase as HarnessEntry));
			}
		}

		public string GetHarnessType()
		{
			return this.harnessType;
		}

		protected override PinBase? GetPinBase(System.Predicate<PinBase> predicate)
		{
			// The output is tested before the entries, so a predicate that matches both returns
			// the output.
			if (predicate(this.harnessConnectorOutput))
			{
				return this.harnessConnectorOutput;
			}

			return base.GetPinBase(predicate);
		}

		public HarnessConnectorOutput GetHarnessConnectorOutput()
		{
			return this.harnessConnectorOutput;
		}

		public PinBase? GetHarnessEntry(System.Predicate<PinBase> predicate)
		{
			// Calls the base lookup directly, skipping the override above, so the output is never
			// returned here.
			return base.GetPinBase(predicate);
		}

		public override IEnumerable<PinBase> GetPinsBase(bool ignoreHidden = false)
		{
			// Example: with entries A and B this yields the output, then A, then B.
			return new[] { this.harnessConnectorOutput }.Concat(base.GetPinsBase(ignoreHidden));
		}

		public IEnumerable<PinBase> GetHarnessEntries()
		{
			return base.GetPinsBase(false);
		}

		public override CoreObject? GetObject(Layer2Id id)
		{
			if (id == this.harnessConnectorOutput.Id)
			{
				return this.harnessConnectorOutput;
			}

			return base.GetObject(id);
		}

		public override IEnumerable<CoreObject> GetObjects()
		{
			// Unlike the base version, the result holds the output as well as the entries.
			return new[] { this.harnessConnectorOutput }.Concat(base.GetPinsBase(false));
		}

		public void AddHarnessEntry(HarnessEntry harnessEntry)
		{
			this.AddPinBase(harnessEntry);
		}

		public void RemoveHarnessEntry(Layer2Id harnessEntryId)
		{
			// Only entries can be removed. The output's id is not in the entry list, so passing it
			// removes nothing.
			this.RemovePinBase(harnessEntryId);
		}

		public override string? GetName()
		{
			// The harness type string also serves as the name.
			return this.harnessType;
		}

		public override void Accept(ISchObjectVisitor visitor)
		{
			visitor.Visit(this);
		}
	}
}
