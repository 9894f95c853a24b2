/*
 * Closes like its base class, then releases the native buffer m_buf through Module1.free.
 */
using System.Windows.Forms;

using System.Runtime.InteropServices;
using MarshalAsAttribute = System.Runtime.InteropServices.MarshalAsAttribute;
namespace MELMELIA.Common
{
	class MmapManagedString : MmapFile
	{
		unsafe void* m_buf;
		public override unsafe void Close()
		{
			base.Close();
			if (m_buf != null)
			{
				Module1.free(m_buf);
				// Clearing the pointer makes a repeated Close skip the free.
				m_buf = null;
			}
		}
	}
}
