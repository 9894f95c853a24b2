namespace Melnotro.Sch.Core.Design
{
	using System.Collections.Generic;
	using System.Linq;
	using Melnotro.Sch.Core.Extensions;
	using Melnotro.Sch.DataModel;
	using Melnotro.Sch.DataModel.Utils;
	using RT_SchDataModel;

	/// <summary>
	/// Represents a rectangular object that contains <see cref="BasicEntry"/> instances.
	/// <see cref="EntryContainer"/> does not own <see cref="BasicEntry"/> objects, a nested class is supposed to do that.
	/// </summary>
	public abstract class EntryContainer : PartBase
	{
		/// <summary>
		/// Gets Container coordinates and size relevant data backed from SCH server.
		/// </summary>
		public new ISchDataRectangularEntryContainer? SchData => base.SchData as ISchDataRectangularEntryContainer;

		/// <summary>
		/// Gets a origin relative width.
		/// </summary>
		public int Width { get; set; }

		/// <summary>
		/// Gets a origin relative height.
		/// </summary>
		public int Height { get; set; }

		/// <summary>
		/// These constructors do not set Width and Height; they stay zero until SetSchData or the
		/// copy constructor fills them.
		/// </summary>
		protected EntryContainer(Layer2Id id)
			: base(id)
		{
		}

		protected EntryContainer(Layer2Id id, List<PinBase> pins)
			: base(id, pins)
		{
		}

		protected EntryContainer(EntryContainer entryContainer)
			: base(entryContainer)
		{
			this.Width = entryContainer.Width;
			this.Height = entryContainer.Height;
		}

		/// <summary>
		/// Gets the entries.
		/// </summary>
		public IEnumerable<BasicEntry> GetEntries()
		{
			return this.GetPins().Cast<BasicEntry>();
		}

		/// <inheritdoc/>
		public override void SetSchData(ISchDataGraphicalObject newSchData)
		{
			base.SetSchData(newSchData);

			// Assumes the data passed in is a rectangular entry container; any other type leaves
			// SchData null and this throws.
			this.Width = this.SchData!.GetXSize();
			this.Height = this.SchData.GetYSize();
		}

		/// <inheritdoc/>
		public override void Rotate(Point centerPoint, Rt_Schematic.TRotationBy90 rotation)
		{
			// A quarter turn swaps the extents before the base rotation, so the location offsets
			// below use the rotated size.
			if (rotation.OneOf(Rt_Schematic.TRotationBy90.T_270, Rt_Schematic.TRotationBy90.T_90))
			{
				var temp = this.Width;
				this.Width = this.Height;
				this.Height = temp;
			}

			base.Rotate(centerPoint, rotation);

			// The base rotation turns the reference corner with the body; this moves it back to
			// the bottom-left. For example, a 180 turn of a 40x20 box shifts the location by -40
			// in X and +20 in Y.
			int x = this.Location.X;
			int y = this.Location.Y;
			switch (rotation)
			{
				case Rt_Schematic.TRotationBy90.T_90:
					// The location is a bottom-left corner.
					y += this.Height;
					break;
				case Rt_Schematic.TRotationBy90.T_180:
					x -= this.Width;
					y += this.Height;
					break;
				case Rt_Schematic.TRotationBy90.T_270:
					x -= this.Width;
					break;
			}

			this.Location = new Point(x, y);
		}

		/// <inheritdoc/>
		public override void Mirror(Point axis)
		{
			base.Mirror(axis);

			// Offset the location by the width because bottom-left corner is the reference point.
			this.Location = new Point(this.Location.X - this.Width, this.Location.Y);
		}

		/// <summary>
		/// Allows an entry container to update from falsified schematic data.
		/// This is useful, when single entries need to be updated.
		/// It will set the location, however it will not update the width and height,
		/// as reparsing the schematic data's entries would cause overlap errors,
		/// since the new entry will overlap the entry currently updating from.
		/// </summary>
		/// <param name="entryContainer">A duplicate of original schematic data with coordinates falsified.</param>
		public virtual void UpdateFromSchData(ISchDataRectangularEntryContainer entryContainer)
		{
			// Keys compare case-insensitively; a duplicate unique id among the data entries makes
			// Add throw.
			var schDataEntryByStateUniqueId = new Dictionary<string, ISchDataBasicEntry>(System.StringComparer.InvariantCultureIgnoreCase);
			foreach (var entry in Melnotro.Sch.DataModel.EngineObjects.Iterator.SchIterator.GetObjects<SCHInterfaces.IBasicEntry>(entryContainer, TLookupDepth.eLookupChildren, DataModel.Utils.RtSchematicExt.EntryObjectsSet))
			{
				schDataEntryByStateUniqueId.Add(entry.GetState_UniqueId(), entry.GetSchDataContainer() as ISchDataBasicEntry);
			}

			this.Location = entryContainer.GetLocation().ToPoint();

			// Entries with no matching data entry are left as they are.
			foreach (var thisEntry in this.GetEntries())
			{
				if (schDataEntryByStateUniqueId.TryGetValue(thisEntry.GetUniqueId(), out var schDataHarnessEntry))
				{
					thisEntry.UpdateFromSchData(schDataHarnessEntry);
				}
			}
		}
	}
}
