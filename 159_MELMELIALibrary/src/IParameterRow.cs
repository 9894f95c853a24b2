/*
 * Parameter row: version string, build number and release date.
 */
using System;

namespace MELMELIA.Library
{
    internal interface IParameterRow
    {
        long Id { get; set; }
        int Build { get; set; }
        DateTime ReleaseDate { get; set; }
        string Version { get; set; }
    }
}
