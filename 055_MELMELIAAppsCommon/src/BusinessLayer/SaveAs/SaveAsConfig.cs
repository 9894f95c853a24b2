/*
 * Represents a save-as as a project copy to a destination, with the base configuration's
 * DontCopyFiles fixed to None and its boolean argument to true, and gives the record its own
 * equality type, text form and single-value deconstruction.
 */
using System;
using System.Text;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    public partial record class SaveAsConfig : CopyProjectConfig
    {
        public SaveAsConfig(SaveProjectDestination Destination)
                : base(Destination, DontCopyFiles.None, true)
        {
        }

        /// <summary>
        /// Instances only compare equal to other SaveAsConfig values, never to a base
        /// CopyProjectConfig with the same members.
        /// </summary>
        protected override Type EqualityContract { get => typeof(SaveAsConfig); }

        public override string ToString()
        {
            StringBuilder builder = new ();
            builder.Append("SaveAsConfig");
            builder.Append(" { ");
            // The space is added only when members were written, so an empty result reads
            // "SaveAsConfig { }".
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }

        protected override bool PrintMembers(StringBuilder builder)
        {
            return base.PrintMembers(builder);
        }

        /// <summary>
        /// Only Destination is deconstructed, since the other base values are fixed.
        /// </summary>
        public void Deconstruct(out SaveProjectDestination Destination)
        {
            Destination = this.Destination;
        }
    }
}
