using System;
using System.Collections;
using System.Collections.Generic;

namespace MELMELIA.Reflection {
	public static class ObjectExtensions {

		public static bool IsEnumerable (this object obj) {
			// A null obj throws NullReferenceException here.
			return obj.GetType ().IsEnumerableType ();
		}

		/// <summary>
		/// Converts an enumerable object into a generic enumerator.
		/// </summary>
		/// <exception cref="InvalidOperationException">The object is not enumerable</exception>
		public static IEnumerable<object> Enumerate (this object obj) {
			if (!obj.IsEnumerable ()) {
				throw new InvalidOperationException ("Cannot enumerate a non enumerable object");
			}
			// The check above runs eagerly because the iterator is a local function, so a
			// non-enumerable object throws when Enumerate is called, not on first iteration.
			return EnumerateItems ();

			IEnumerable<object> EnumerateItems () {
				foreach (var o in (IEnumerable) obj) {
					yield return o;
				}
			}
		}

	}
}
