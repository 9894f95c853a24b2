using System;

namespace MELMELIA.Common
{
	/// <summary>
	/// Lets callers branch on the concrete descriptor type without casting, through
	/// IDescriptorAccepter.
	/// </summary>
	public static class DescriptorExtensions
	{
		/// <summary>
		/// Executes appropriate action, based on the underlying type of the descriptor.
		/// </summary>
		/// <param name="deviceAction">What to do in case descriptor is a <see cref="DeviceDescriptor"/></param>
		/// <param name="netAction">What to do in case descriptor is a <see cref="NetDescriptor"/></param>
		/// <param name="pinAction">What to do in case descriptor is a <see cref="PinDescriptor"/></param>
		public static void Switch(
			this IDescriptor descriptor,
			Action<DeviceDescriptor> deviceAction,
			Action<NetDescriptor> netAction,
			Action<PinDescriptor> pinAction,
			Action<BoardDescriptor> boardAction) =>
				(descriptor as IDescriptorAccepter).Accept(deviceAction, netAction, pinAction, boardAction);

		/// <summary>
		/// Executes appropriate action, based on the underlying type of the descriptor.
		/// </summary>
		/// <param name="deviceAction">What to do in case descriptor is a <see cref="DeviceDescriptor"/></param>
		/// <param name="netAction">What to do in case descriptor is a <see cref="NetDescriptor"/></param>
		/// <param name="pinAction">What to do in case descriptor is a <see cref="PinDescriptor"/></param>
		public static T Switch<T>(
			this IDescriptor descriptor,
			Func<DeviceDescriptor, T> deviceAction,
			Func<NetDescriptor, T> netAction,
			Func<PinDescriptor, T> pinAction,
			Func<BoardDescriptor, T> boardAction) =>
				(descriptor as IDescriptorAccepter).Accept(deviceAction, netAction, pinAction, boardAction);
	}
}
