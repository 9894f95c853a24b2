using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MELMELIA.Preamble
{
	/// <summary>
	/// Version identification of an interface to allow data to be detected as compatible
	/// independently of repo revision / software version.
	/// </summary>
	/// <remarks>
	///
	/// Define when a data format changes in such a way that old code can't read and no
	/// longer treat the data as compatible.
	///
	/// This can be compared and ordered but it's up to the client code whether or not to
	/// enforce this beyond severely incompatible versions.
	///
	/// Use ToInfo() to map a compat version to human readable information for users (or
	/// support staff) to make causes of failures easier to identify.
	/// </remarks>
	public abstract class CompatVersion<T> : CompatVersion
		where T : CompatVersion
	{
		/// <summary>
		/// All reads every public static property of type T once at type initialisation, but the
		/// Select is lazy, so getters run again on each enumeration.
		/// </summary>
		public static IEnumerable<T> All { get; } = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Static)
			.Where(t => t.PropertyType == typeof(T))
			.Select(f => f.GetValue(null))
			.Cast<T>();

		protected CompatVersion(uint value, Version version, string name, string description)
			: base(value, version, name, description)
		{
		}

		public static T Max()
		{
			// Last() throws InvalidOperationException when T declares no such properties.
			return All.OrderBy(v => v.Value).Last();
		}

		private static T FromValueOrDefault(uint value)
		{
			// Duplicate values resolve to the first property reflection returns; an unknown value
			// gives null.
			return All.FirstOrDefault(X => X.Value == value);
		}

		public static T FromValue(uint value)
		{
			// Returns null for unknown values and does not throw.
			return FromValueOrDefault(value);
		}

		public static bool TryFromValue(uint value, out T result)
		{
			result = FromValueOrDefault(value);
			return result != null;
		}

		public CompatVersionInfo<T> ToInfo()
		{
			return new CompatVersionInfo<T>(this, null, Array.Empty<string>());
		}

		public CompatVersionInfo<T> ToInfo(IEnumerable<string> subItems)
		{
			return new CompatVersionInfo<T>(this, null, subItems.ToArray());
		}

		public CompatVersionInfo<T> ToInfo(string description, params string[] subItems)
		{
			return new CompatVersionInfo<T>(this, description, subItems.ToArray());
		}

		public CompatVersionInfo<T> ToInfo(string description, IEnumerable<string> subItems)
		{
			return new CompatVersionInfo<T>(this, description, subItems.ToArray());
		}

		public static explicit operator uint(CompatVersion<T> c) => c.Value;
		public static bool operator >(CompatVersion<T> a, CompatVersion<T> b)
		{
			// Any null operand makes all four comparisons false, so a <= b is not the same as !(a
			// > b) here.
			if (a == null || b == null)
				return false;

			return a.CompareTo(b) > 0;
		}

		public static bool operator <(CompatVersion<T> a, CompatVersion<T> b)
		{
			if (a == null || b == null)
				return false;

			return a.CompareTo(b) < 0;
		}

		public static bool operator >=(CompatVersion<T> a, CompatVersion<T> b)
		{
			if (a == null || b == null)
				return false;

			return a.CompareTo(b) >= 0;
		}

		public static bool operator <=(CompatVersion<T> a, CompatVersion<T> b)
		{
			if (a == null || b == null)
				return false;

			return a.CompareTo(b) <= 0;
		}
	}

	public static class CompatVersionExtensionMethods
	{
		public static T Max<T>(this T compatVersion, T other)
			where T : CompatVersion<T>
		{
			// On equal values the receiver is kept.
			return other.Value <= compatVersion.Value ? compatVersion : other;
		}

		public static T Max<T>(this IEnumerable<CompatVersionInfo<T>> versions) where T : CompatVersion<T>
		{
			return versions.Select(i => i.CompatVersion).Max();
		}
	}
}
