/*
 * Lists the value types of XJ-Ease with fixed numbers from 0 to 10. Each has an OutputFormat text,
 * so Integer prints as INT, StringArray as STRING[] and Input as I. Invalid is 0, which is the
 * enum's default value.
 */
using System;
using System.CodeDom;
using MELMELIA.Common;
using MELMELIA.XJEase.Target;

using static MELMELIA.XJEase.Symbols.ExpressionType;

namespace MELMELIA.XJEase.Symbols
{
    /// <summary>
    /// Types that a value in XJ-Ease can have
    /// </summary>
    public enum ExpressionType
    {
        [OutputFormat("(Invalid)")]
        Invalid = 0,

        [OutputFormat("INT")]
        Integer = 1,

        [OutputFormat("STRING")]
        String = 2,

        [OutputFormat("FILE")]
        File = 3,

        [OutputFormat("Function")]
        Function = 4,

        [OutputFormat("Bus")]
        Bus = 5,

        [OutputFormat("Array")]
        Array = 6,

        [OutputFormat ("I")]
        Input = 7,

        [OutputFormat("STRING[]")]
        StringArray = 8,

        [OutputFormat("INT[]")]
        IntegerArray = 9,

        [OutputFormat("(Unknown)")]
        Unknown = 10
    }
}
