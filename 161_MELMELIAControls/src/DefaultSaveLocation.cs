/*
 * Holds an optional starting folder and a suggested filename together as one value.
 */
using System.Windows.Forms;
using MELMELIA.Core.API;

namespace MELMELIA.Controls
{
    /// <summary>
    /// As a positional record, two instances with equal values compare as equal.
    /// </summary>
    public record DefaultSaveLocation( string? InitialDirectory = null, string SuggestedFilename = "" );
}
