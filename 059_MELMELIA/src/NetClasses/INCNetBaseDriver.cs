namespace MELMELIA.NetClasses
{
	public interface INCNetBaseDriver
	{
		/// <summary>
		/// May also be input.
		/// </summary>
		NCPin DefaultDriverPin { get; }
		/// <summary>
		/// Input pin used by default for the net.
		/// </summary>
		NCPin DefaultInputPin { get; }
		/// <summary>
		/// default_driver_block pin
		/// </summary>
		NCLogicBlock DefaultDriverLogicBlock { get; }
		// input_pin pin
		NCLogicBlock DefaultInputLogicBlock { get; }
	}
}
