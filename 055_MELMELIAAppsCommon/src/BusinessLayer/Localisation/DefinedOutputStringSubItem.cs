namespace MELMELIA.AppsCommon.BusinessLayer.Localisation
{
    /// <summary>
    /// Contains the name and current value of an item that can be interpolated
    /// at output string creation time.
    /// </summary>
    /// <param name="Name">The name of the item to interpolate, delimited in
    /// the target string by angle brackets e.g. &lt;myname&gt;.</param>
    /// <param name="OutputString">The associated <see cref="DefinedOutputString"/>
    /// object.</param>
    /// <param name="DefaultValue">A default value to use if the item cannot be
    /// evaluated (e.g. because a variable is not defined).</param>
    public record DefinedOutputStringSubItem(
        string Name, 
        DefinedOutputString OutputString, 
        string DefaultValue);
}
