/*
 * Declares an empty Consts class for the UnionPCBPanelUtils namespace, with no constants or
 * members.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;

namespace UnionPCBPanelUtils
{
	public class Consts
	{
	}
}
