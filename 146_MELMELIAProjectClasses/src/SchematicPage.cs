/*
 * Describes a schematic page by its number and one of four quarter-turn rotations. Both values are
 * fixed at construction, and equality and hashing use both.
 */
using System;

namespace MELMELIA.ProjectClasses
{
    public class SchematicPage : IEquatable<SchematicPage>
    {
        public enum Rotation
        {
            /// <summary>
            /// Each rotation member carries its degree value as text through PreambleOutput.
            /// </summary>
            [PreambleOutput("0")]
            None,
            [PreambleOutput("90")]
            _90,
            [PreambleOutput("180")]
            _180,
            [PreambleOutput("270")]
            _270
        }

        public int PageNumber { get; }
        public Rotation Rotated { get; }

        public SchematicPage(int pageNumber, Rotation rotation = Rotation.None)
        {
            PageNumber = pageNumber;
            Rotated = rotation;
        }

        public bool Equals(SchematicPage other)
        {
            if (other == null)
            {
                return false;
            }

            return this.PageNumber == other.PageNumber && this.Rotated == other.Rotated;
        }

        public override bool Equals(object obj) => Equals(obj as SchematicPage);

        public override int GetHashCode() => HashCode.Combine(PageNumber, Rotated);

        /// <summary>
        /// A page 3 at _90 prints as "3 Rotation=_90".
        /// </summary>
        public override string ToString() => string.Format("{0} Rotation={1}", PageNumber, Rotated);
    }
}
