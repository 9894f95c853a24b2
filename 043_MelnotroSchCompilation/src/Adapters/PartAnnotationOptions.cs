namespace Melnotro.Sch.Compilation.Adapters
{
	/// <summary>
	/// Holds designators per part id.
	/// </summary>
	public class PartAnnotationOptions
	{
		/// <summary>
		/// Gets or sets the band identifier.
		/// </summary>
		public int BandId { get; set; }
		/// <summary>
		/// Gets or sets the old part identifier.
		/// </summary>
		public int? OldPartId { get; set; }
		/// <summary>
		/// Gets or sets the new part identifier.
		/// </summary>
		public int? NewPartId { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether this instance has designator record.
		/// </summary>
		public bool HasDesignatorRecord { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether [designator locked].
		/// </summary>
		public bool DesignatorLocked { get; set; }
		/// <summary>
		/// Gets or sets the old designator.
		/// </summary>
		public string OldDesignator { get; set; }
		/// <summary>
		/// Gets or sets the old physical designator.
		/// </summary>
		public string OldPhysicalDesignator { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether [old has designator record].
		/// </summary>
		public bool OldHasDesignatorRecord { get; set; }
		/// <summary>
		/// Gets or sets the new designator.
		/// </summary>
		public string NewDesignator { get; set; }
		/// <summary>
		/// Gets or sets the new physical designator.
		/// </summary>
		public string NewPhysicalDesignator { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether [new has designator record].
		/// </summary>
		public bool NewHasDesignatorRecord { get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether [new designator locked].
		/// </summary>
		public bool NewDesignatorLocked { get; set; }
	}
}
