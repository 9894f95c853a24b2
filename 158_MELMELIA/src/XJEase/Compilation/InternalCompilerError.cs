/*
 * Wraps an InternalCompilerException as an XJEaseIce error at a location.
 */
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// An <see cref="Error"/> that occurred while compiling the test program.
    /// </summary>
    internal class InternalCompilerError: Error
    {
        public InternalCompilerError( FileLocation location, InternalCompilerException exception )
            :base(ErrorCategory.XJEaseIce, location, $"{exception.Message}")
        {
            m_exception = exception;
        }


        public override string ToString()
        {
            // Shows the full exception dump rather than only the message passed to the base.
            return m_exception.Dump();          
        }

        private readonly InternalCompilerException m_exception;
    }
}
