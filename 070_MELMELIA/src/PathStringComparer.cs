/*
 * Compares strings ordinally and ignoring case by handing every operation to
 * StringComparer.OrdinalIgnoreCase, and exposes one shared Instance.
 */
using System;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using MarshalAsAttribute = System.Runtime.InteropServices.MarshalAsAttribute;

class PathStringComparer : StringComparer
{
    public static readonly PathStringComparer Instance = new PathStringComparer();

    /// <summary>
    /// The result is marshalled as a one-byte boolean.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(string x, string y)
    {
        return StringComparer.OrdinalIgnoreCase.Equals(x, y);
    }

    public override int GetHashCode(string obj)
    {
        // A null string hashes to the fixed value 1 without reaching the ordinal comparer.
        if (obj == null)
        {
            return 1;
        }
        return StringComparer.OrdinalIgnoreCase.GetHashCode(obj);
    }

    public override int Compare(string x, string y)
    {
        return StringComparer.OrdinalIgnoreCase.Compare(x, y);
    }
}
