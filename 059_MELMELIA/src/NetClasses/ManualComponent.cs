namespace MELMELIA.NetClasses
{
	/// <summary>
	/// A component resource placed in a boundary scan chain by the user but
	/// which is not represented by a real physical component in the device.
	/// </summary>
	public class ManualComponent : NCComponent
	{
		/// <summary>
		/// Initialise the component.
		/// </summary>
		/// <param name="reference">Its unique reference.</param>
		public ManualComponent(string reference) : base(reference)
		{
		}

		/// <summary>
		/// Manual components should not be written to the netlist.
		/// </summary>
		public override bool InNetlist => false;
	}
}
