/*
 * Routes each device kind to a caller-supplied function and keeps the last value produced in
 * Result. When a case has no function, it falls back to the default function, and a null default
 * yields default(T). The two paired-device visits pick between the combined function and the
 * single-kind functions.
 */
using System;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.ProjectClasses
{
	/// <summary>
	/// Helper class for lambda-based, <see cref="Func{TResult}"/> visitor pattern implementation.
	/// </summary>
	/// <typeparam name="T">The type of value returned by this visitor.</typeparam>
	internal class FuncDeviceVisitor<T> : IDeviceVisitor
	{
		private readonly Func<IgnoredDevice, T> m_ignored;
		private readonly Func<JtagDevice, T> m_jtag;
		private readonly Func<LogicDevice, T> m_logic;
		private readonly Func<MulticoreDevice, T> m_multicore;
		private readonly Func<TestDevice, T> m_test;
		private readonly Func<UnfittedDevice, T> m_unfitted;
		private readonly Func<ExcludedDevice, T> m_excluded;
		private readonly Func<JtagDevice, TestDevice, T> m_jtagTest;
		private readonly Func<MulticoreDevice, TestDevice, T> m_multicoreTest;
		private readonly Func<Device, T> m_default;

		/// <summary>
		/// Holds the value of the most recent visit; before any visit it is default(T).
		/// </summary>
		public T Result { get; private set; } = default;

		/// <summary>
		/// Creates a new instance of this class with the specified functions for each design control case.
		/// If any are left null, <paramref name="default"/> will be used when that case occurs.
		/// </summary>
		public FuncDeviceVisitor(
			Func<IgnoredDevice, T> ignored,
			Func<JtagDevice, T> jtag,
			Func<LogicDevice, T> logic,
			Func<MulticoreDevice, T> multicore,
			Func<TestDevice, T> test,
			Func<UnfittedDevice, T> unfitted,
			Func<ExcludedDevice, T> excluded,
			Func<JtagDevice, TestDevice, T> jtagTest,
			Func<MulticoreDevice, TestDevice, T> multicoreTest,
			Func<Device, T> @default)
		{
			m_ignored = ignored;
			m_jtag = jtag;
			m_logic = logic;
			m_multicore = multicore;
			m_test = test;
			m_unfitted = unfitted;
			m_excluded = excluded;
			m_jtagTest = jtagTest;
			m_multicoreTest = multicoreTest;

			// Substituting a function that returns default(T) lets every visit call m_default
			// without a null check; for a reference type T an unhandled case gives null.
			m_default = @default ?? (_ => default);
		}

		public void Visit(JtagDevice device)
		{
			Result = (m_jtag ?? m_default)(device);
		}

		public void Visit(IgnoredDevice device)
		{
			Result = (m_ignored ?? m_default)(device);
		}

		public void Visit(LogicDevice device)
		{
			Result = (m_logic ?? m_default)(device);
		}

		public void Visit(MulticoreDevice device)
		{
			Result = (m_multicore ?? m_default)(device);
		}

		public void Visit(TestDevice device)
		{
			Result = (m_test ?? m_default)(device);
		}

		public void Visit(UnfittedDevice device)
		{
			Result = (m_unfitted ?? m_default)(device);
		}

		public void Visit(ExcludedDevice device)
		{
			Result = (m_excluded ?? m_default)(device);
		}

		/// <summary>
		/// The combined function wins if given. If neither single function exists, the default sees
		/// only the JTAG device. Otherwise each present single function runs in order, so with both
		/// set the test function's value is the one left in Result.
		/// </summary>
		public void Visit(
			JtagDevice jtagDevice,
			TestDevice testDevice)
		{
			if (m_jtagTest != null)
			{
				Result = m_jtagTest(jtagDevice, testDevice);
				return;
			}

			if (m_jtag == null && m_test == null)
			{
				Result = m_default(jtagDevice);
				return;
			}

			if (m_jtag != null)
				Result = m_jtag(jtagDevice);
			if (m_test != null)
				Result = m_test(testDevice);
		}

		/// <summary>
		/// Same rules as the JTAG pairing: the combined function, else the default on the multicore
		/// device alone, else the multicore and then the test function, with the test result
		/// overwriting when both run.
		/// </summary>
		public void Visit(
			MulticoreDevice multicoreDevice,
			TestDevice testDevice)
		{
			if (m_multicoreTest != null)
			{
				Result = m_multicoreTest(multicoreDevice, testDevice);
				return;
			}

			if (m_multicore == null && m_test == null)
			{
				Result = m_default(multicoreDevice);
				return;
			}

			if (m_multicore != null)
				Result = m_multicore(multicoreDevice);
			if (m_test != null)
				Result = m_test(testDevice);
		}
	}
}
