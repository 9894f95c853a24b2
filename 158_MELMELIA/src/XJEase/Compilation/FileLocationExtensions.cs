using MELMELIA.Common;
using MELMELIA.XJEase.Symbols;
using System.CodeDom;
using System.Collections.Generic;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// Extensions for location classes in generated C# code.
    /// </summary>
    internal static class FileLocationExtensions
    {
        /// <summary>
        /// Get the relevant <see cref="CodeLinePragma"/> for locations in XJEase code.
        /// </summary>
        /// <param name="lineOffset">
        /// An offset that is added to the line location. This can be useful for
        /// XJEase locations that occur on a different line to the underlying code
        /// you're trying to annotate.
        /// </param>
        public static CodeLinePragma ToCodeLinePragma( this LinePragmaLocation location, int lineOffset = 0 )
        {
            int lineNumber;

            if( location.LineNumber == 0u )
            {
                // For synthesised locations that won't lead to run-time exceptions anyway,
                // it is important that the line number is still != 0 in order to prevent C# warning CS1060.
                lineNumber = 1;
            }
            else
            {
                // Example: line 10 with offset -3 gives 7; line 2 with offset -5 gives -3, which
                // is clamped to 1 below.
                lineNumber = (int)location.LineNumber + lineOffset;

                // A non-zero XJEase line number should never be negative.
                // Negative offsets should never occur either (hence <1), but if they did this would
                // mask a subtle error where we wouldn't be able to distinguish between which case occurred.
                if( lineNumber < 1 )
                {
                    lineNumber = 1;
                }
            }

            return new CodeLinePragma( location.Filename, lineNumber );
        }

        /// <summary>
        /// Return a new <see cref="FileLocation"/> which is equal to the original location
        /// but with all locations corresponding to the module line number stripped out.
        /// </summary>
        public static FileLocation StripModuleLineNumber( this FileLocation location )
        {
            var innermost = location.Innermost;
            if( innermost.FileName == null || !innermost.InModule() )
            {
                // Short circuit doing anything at all if not in a module
                return location;
            }

            // Build a stack of the locations representing the path to the innermost location
            var stack = new Stack<FileLocation>();
            // The loop stops before the innermost location, which is rebuilt separately with line
            // number 0.
            for( FileLocation path = location; path.HasSubLocation; path = path.SubLocation )
            {
                stack.Push( path );
            }

            // Reverse the stack, and build up the stripped location at the same time
            var ret = new FileLocation( innermost, 0u );
            // Popping rebuilds from the innermost outwards, so the outermost location ends up at
            // the top of the result.
            while( stack.Count > 0 )
            {
                ret = stack.Pop().WithSubLocation( ret );
            }

            return ret;
        }

        /// <summary>
        /// Return a C# code expression of type <see cref="MELMELIA.Common.FileLocation"/> that represents
        /// the given FileLocation.
        /// </summary>
        public static CodeExpression WrapExpression( this FileLocation location )
        {
            if( location.HasSubLocation )
            {
                return new CodeObjectCreateExpression( "FileLocation",
                    new CodePrimitiveExpression( location.FileName ),
                    WrapExpression( location.SubLocation ) );
            }
            else
            {
                return new CodeObjectCreateExpression( "FileLocation",
                    new CodePrimitiveExpression( location.FileName ),
                    new CodePrimitiveExpression( location.LineNumber ) );
            }
        }
    }
}
