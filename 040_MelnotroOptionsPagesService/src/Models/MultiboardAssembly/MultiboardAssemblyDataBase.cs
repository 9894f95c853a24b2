namespace Melnotro.OptionsPages.Service.Models.MultiboardAssembly
{
	/// <summary>
	/// A node of the multi-board assembly tree; ParentId is the Id of the node it hangs under
	/// (empty for the root).
	/// </summary>
	public abstract class MultiboardAssemblyDataBase
	{
		public string Id { get; set; }

		public string ParentId { get; set; }

		public string Name { get; set; }

		public bool IsLocked { get; set; }

		public bool IsVisible { get; set; }
	}
}
