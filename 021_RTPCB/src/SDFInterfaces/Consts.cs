/*
 * Declares an empty Consts class in the SDFInterfaces namespace, holding no constants or members.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;

namespace SDFInterfaces
{
	public class Consts
	{
	}
}
