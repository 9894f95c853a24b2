/*
 * Packs a symbol's properties into one uint. The low four bits hold a visibility value, the next
 * four a type value, and single-bit flags start at 0x100. For example, 0x0235 masks to visibility
 * 5, type 3 after shifting right four, plus IsConstant.
 */
using System;


namespace MELMELIA.XJEase.Symbols
{
    [Flags]
    internal enum SymbolProperty : uint
    {
        VisibilityMask = 0x0f,
        TypeMask = 0xf0,

        IsBuiltIn = 0x0100,
        IsConstant = 0x0200,
        IsReadOnly = 0x0400,
        IsConfig = 0x0800,
        IsMutable = 0x1000,
        IsFilename = 0x2000,
        IsDevicePublic = 0x4000,
        IsDeclaration = 0x8000,
        IsWrapper = 0x10000,
        IsExternalApi = 0x20000,
        HasExplicitVisibility = 0x40000,
        IsTaggedTestFunction = 0x80000,
        IsDefaultTestListFunction = 0x100000,
        IsTestListFunction = 0x200000,

        OriginallyInExpression = 0x400000,
        OriginallyInStatement1 = 0x800000,
        OriginallyInStatement2 = 0x1000000,

        CanBeBare = 0x2000000
    }
}
