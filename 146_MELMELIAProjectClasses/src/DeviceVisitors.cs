using System;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.ProjectClasses
{
	/// <summary>
	/// Development guide:
	/// 
	/// Visitors for <see cref="Device"/> can be added, each with an optional method to handle each type of device.
	/// 
	/// To create a visitor, add an argument of <see cref="Action{TDevice}"/> to <see cref="Visit(Device, Action{IgnoredDevice}, Action{JtagDevice}, Action{LogicDevice}, Action{MulticoreDevice}, Action{TestDevice}, Action{UnfittedDevice}, Action{ExcludedDevice}, Action{JtagDevice, TestDevice}, Action{MulticoreDevice, TestDevice}, Action{Device})"/> for the derived type.
	/// If there are multiple cases, eg <see cref="JtagDevice"/> and <see cref="TestDevice"/>, then do so for each case.
	/// Add a default case to handle all other devices.
	/// You will need to implement a <see cref="Device.Visit(IDeviceVisitor)"/> method on the derived cases. (Ensuring that <see cref="IDeviceVisitor"/> contains an appropriate overload is likely to be the first step.)
	/// Look in this file at one of the existing visitors if uncertain how to proceed.
	/// 
	/// To use a constructed visitor, the simplest method is to call the <see cref="Visit(Device, Action{IgnoredDevice}, Action{JtagDevice}, Action{LogicDevice}, Action{MulticoreDevice}, Action{TestDevice}, Action{UnfittedDevice}, Action{ExcludedDevice}, Action{JtagDevice, TestDevice}, Action{MulticoreDevice, TestDevice}, Action{Device})"/> or <see cref="Visit{T}(Device, Func{IgnoredDevice, T}, Func{JtagDevice, T}, Func{LogicDevice, T}, Func{MulticoreDevice, T}, Func{TestDevice, T}, Func{UnfittedDevice, T}, Func{ExcludedDevice, T}, Func{JtagDevice, TestDevice, T}, Func{MulticoreDevice, TestDevice, T}, Func{Device, T})"/> extension methods.
	/// For each case, point to a lambda which will run on a visit of the device.
	/// </summary>
	public static class DeviceVisitors
	{
		/// <summary>
		/// Helper method to more easily encapsulate the common pattern of 
		/// creating a concrete visitor instance, running it, and 
		/// obtaining the resulting value.
		/// This overload is for visitors which do not return a value.
		/// </summary>
		public static void Visit(this Device device,
			Action<IgnoredDevice> ignored = null,
			Action<JtagDevice> jtag = null,
			Action<LogicDevice> logic = null,
			Action<MulticoreDevice> multicore = null,
			Action<TestDevice> test = null,
			Action<UnfittedDevice> unfitted = null,
			Action<ExcludedDevice> excluded = null,
			Action<JtagDevice, TestDevice> jtagTest = null,
			Action<MulticoreDevice, TestDevice> multicoreTest = null,
			Action<Device> @default = null)
		{
			// Any case left null falls through to the default handler when that device type is
			// visited; with every case null, visiting does nothing.
			var visitor = new ActionDeviceVisitor(
				ignored,
				jtag,
				logic,
				multicore,
				test,
				unfitted,
				excluded,
				jtagTest,
				multicoreTest,
				@default);

			// Double dispatch: the device's own Visit override picks which handler runs, so the
			// static type of the argument does not matter.
			device.Visit(visitor);
		}

		/// <summary>
		/// Helper method to more easily encapsulate the common pattern of 
		/// creating a concrete visitor instance, running it, and 
		/// obtaining the resulting value.
		/// This overload is for visitors which return a value.
		/// </summary>
		public static T Visit<T>(this Device device,
			Func<IgnoredDevice, T> ignored = null,
			Func<JtagDevice, T> jtag = null,
			Func<LogicDevice, T> logic = null,
			Func<MulticoreDevice, T> multicore = null,
			Func<TestDevice, T> test = null,
			Func<UnfittedDevice, T> unfitted = null,
			Func<ExcludedDevice, T> excluded = null,
			Func<JtagDevice, TestDevice, T> jtagTest = null,
			Func<MulticoreDevice, TestDevice, T> multicoreTest = null,
			Func<Device, T> @default = null)
		{
			// Any case left null yields the default handler's value, or default(T) when no default
			// is given either.
			var visitor = new FuncDeviceVisitor<T>(
				ignored,
				jtag,
				logic,
				multicore,
				test,
				unfitted,
				excluded,
				jtagTest,
				multicoreTest,
				@default);

			// Result is only set during this call, so it must run before Result is read.
			device.Visit(visitor);

			// A combined JTAG/test or multicore/test device with both single handlers given
			// returns the test handler's value, since it runs last.
			return visitor.Result;
		}
	}
}
