/*
 * Defines a command callback that takes a document view and a parameter buffer marshaled as a
 * wide-character string.
 */
using RT_ClientServerInterface;
using System.Runtime.InteropServices;
using System.Text;

namespace DXP
{
	public delegate void CommandProc(IServerDocumentView argContext, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
}
