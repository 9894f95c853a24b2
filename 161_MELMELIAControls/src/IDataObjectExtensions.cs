/*
 * Typed wrappers that read IDataObject contents using a type as the format key.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls
{
	public static class IDataObjectExtensions
	{
		public static T GetData<T>(this IDataObject data) where T : class
		{
			return data.GetData(typeof(T)) as T;
		}

		public static bool TryGetData<T>(this IDataObject data, out T outputData) where T : class
		{
			outputData = default(T);
			// Returns true when the format is present, even if the cast leaves outputData null.
			if (data.GetDataPresent(typeof(T)))
			{
				outputData = data.GetData<T>();
				return true;
			}
			return false;
		}
	}
}
