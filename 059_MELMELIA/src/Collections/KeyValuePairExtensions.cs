using System.Collections.Generic;

namespace MELMELIA.Collections
{
	public static class KeyValuePairExtensions
	{
		/// <summary>
		/// Deconstructs a key value pair into a key and value tuple.	
		/// </summary>
		public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> tuple, out TKey key, out TValue value)
		{
			key = tuple.Key;
			value = tuple.Value;
		}
	}
}
