/*
 * Releases a COM object's runtime callable wrapper, either through a using block over the struct
 * or through the static method; null and non-COM objects are ignored.
 */
using System;
using System.Runtime.InteropServices;

namespace Melnotro.Designer.SystemDesign.External
{
	internal struct ComObjectReleaser : IDisposable
	{
		private readonly object comObject;

		public ComObjectReleaser(object comObject)
		{
			this.comObject = comObject;
		}

		public void Dispose()
		{
			ReleaseComObject(comObject);
		}

		internal static void ReleaseComObject(object comObject)
		{
			if ((comObject != null) && Marshal.IsComObject(comObject))
			{
				Marshal.ReleaseComObject(comObject);
			}
		}
	}
}
