namespace MELMELIA.Controls.Selectors
{
    /// <summary>A device or net category as the category editors list it.</summary>
    public interface IDisplayCategory
    {
        string DisplayName { get; set; }

        /// <summary>The wildcard pattern of the category, or null when it matches by regular expression only.</summary>
        string SimplePattern { get; set; }

        bool IsBuiltIn { get; }

        bool HasDefaultRegex { get; }

        bool CanBeRemoved { get; }

        bool CanBeEdited { get; }
    }
}
