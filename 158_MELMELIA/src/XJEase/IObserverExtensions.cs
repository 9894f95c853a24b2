/*
 * Pushes each element of a sequence to an observer's OnNext, in enumeration order.
 */
using System.Collections.Generic;

namespace MELMELIA.XJEase;

internal static class IObserverExtensions
{
	public static void OnNext<T>(this System.IObserver<T> observer, IEnumerable<T> values)
	{
		foreach (var v in values)
		{
			observer.OnNext(v);
		}
	}
}
