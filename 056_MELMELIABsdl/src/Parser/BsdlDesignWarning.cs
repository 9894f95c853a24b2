using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.Bsdl.Parser
{
    /// <summary>Represents a BSDL design warning.</summary>
    internal class BsdlDesignWarning : Warning
    {
        /// <summary>Determines whether the <see cref="T:MELMELIA.Errors.Warning" /> should be displayed (i.e. the new Suppress property).</summary>
        /// <value>
        ///   <see langword="true" /> if suppress; otherwise, <see langword="false" />.
        /// </value>
        public override bool Suppress
        {
            // Suppression is delegated entirely to the Suppressor; with no Suppressor attached the
            // warning is always shown.
            get
            {
                return ((Suppressor != null) && Suppressor.SuppressWarnings);
            }
        }

        public BsdlDesignWarning(string text, FileLocation location) : base(WarningId.BsdlDesignWarning, location, "Design warning")
        {
            // Each newline-separated line of the text becomes its own detail, so a multi-line
            // message keeps its line breaks; an empty text still yields one empty detail.
            foreach (var line in text.Split('\n'))
            {
                var detail = new ErrorDetail(line);
                this.AddDetail(detail);
            }
        }
    }

}
