namespace MELMELIA.SchematicViewer.BusinessLayer.PDFParsing.Bookmarks;

using System;

using MELMELIA.Common;

/// <summary>
/// Represents location of schematic page and surrounding area
/// knows how to compare itself against a device
/// </summary>
/// <remarks>
/// Ideally, we should group locations that are on the same page to be more conveniently
/// searchable. I dont think efficiency matters much in this case since we have  
/// very little data here so the current simple solution was adopted
/// </remarks>
class DeviceLocation
{
    /// <summary>
    /// Stays -1 when the page text is missing or not a whole number, so -1 marks a location with no
    /// known page.
    /// </summary>
    public int Page { get; } = -1;

    public DeviceLocation(string label, string id, string page)
    {
        Label = label;
        Id = id;

        if (int.TryParse(page, out int parsedPage))
        {
            Page = parsedPage;
        }
    }

    /// <summary>
    /// Passes an empty page, so locations built this way always have Page -1.
    /// </summary>
    public DeviceLocation(string label, string id): this(label, id, "")
    {
    }

    public string Label { get; private set; }
    public string Id { get; private set; }

    public bool IsCandidateFor(DeviceDescriptor device) {
        // Prefix match ignoring case under the current culture, so a label like "R12" is a
        // candidate for reference "r".
        return Label.StartsWith(device.Reference, StringComparison.CurrentCultureIgnoreCase);
    }

    public bool Equals(DeviceLocation other)
    {
        if (other == null)
        {
            return false;
        }

        if (Label != other.Label)
        {
            return false;
        }

        if (Id != other.Id)
        {
            return false;
        }

        if (Page != other.Page)
        {
            return false;
        }

        return true;
    }

    public override bool Equals(object obj) { return Equals(obj as DeviceLocation); }

    public override int GetHashCode() {
        // Uses the same three fields as Equals, so equal locations hash alike in lookups.
        return HashCode.Combine(Id, Label, Page);
    }

    public override string ToString()
    {
        return Label;
    }
}
