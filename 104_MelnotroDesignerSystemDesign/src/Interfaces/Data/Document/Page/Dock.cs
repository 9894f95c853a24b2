using System.Runtime.Serialization;

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page
{
    /// <summary>
    /// Represents the methods for the docking of a sheet template.
    /// </summary>
    [DataContract]
    public enum Dock
    {
        /// <summary>
        /// Docks to the left edge of the drawing.
        /// </summary>
        [EnumMember]
        Left,

        /// <summary>
        /// Docks to the top edge of the drawing.
        /// </summary>
        [EnumMember]
        Top,

        /// <summary>
        /// Docks to the right edge of the drawing.
        /// </summary>
        [EnumMember]
        Right,

        /// <summary>
        /// Docks to the bottom edge of the drawing.
        /// </summary>
        [EnumMember]
        Bottom,

        /// <summary>
        /// Positions the template in the middle of the drawing.
        /// </summary>
        [EnumMember]
        Center
    }
}
