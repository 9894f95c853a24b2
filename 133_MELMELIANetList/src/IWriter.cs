using System.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList
{
    /// <summary>
    /// Describes a class which can write a NCBoard object to an external resource, eg. File.
    /// </summary>
    public interface IWriter
    {
        /// <summary>
        /// Write the contents of an NCBoard to an outputStream.
        /// </summary>
        /// <param name="board">NCBoard instance describing a design.</param>
        /// <param name="outputStream">Output resource.</param>
        void Write(NCBoard board, TextWriter outputStream);
    }
}
