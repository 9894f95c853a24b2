/*
 * Callback that reports a command's state for a document view: it sets enabled, checked and
 * visible flags by reference and can fill caption and image-file buffers.
 */
using RT_ClientServerInterface;
using System.Runtime.InteropServices;
using System.Text;

namespace DXP
{
	public delegate void GetStateProc(IServerDocumentView argContext, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, ref bool Enabled, ref bool Checked, ref bool Visible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder Caption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder ImageFile);
}
