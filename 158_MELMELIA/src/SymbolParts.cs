using System.CodeDom;
using MELMELIA.Common.XJInteger;
using MELMELIA.Preamble;
using MELMELIA.XJEase.Compilation.Parser.DocTags;

namespace MELMELIA.XJEase.Symbols
{
    // Members of the symbol classes that their other files use.

    public partial class FunctionSymbol
    {
        private Dictionary<uint, CodeMemberMethod> m_overloads;

        /// <summary>The input parameters, in declaration order.</summary>
        public IReadOnlyList<VariableSymbol> Inputs { get; }

        /// <summary>The output parameters, in declaration order.</summary>
        public IReadOnlyList<VariableSymbol> Outputs { get; }

        /// <summary>The generated class and method, once the function has been resolved.</summary>
        internal CodeTypeDeclaration CodeClass { get; private set; }
        internal CodeMemberMethod CodeMethod { get; private set; }

        /// <summary>The stub that calls of the function are sent to when it is not in the current variant.</summary>
        internal CodeMethodReferenceExpression Redirect { get; set; }

        /// <summary>The description given by the function's summary doc tag.</summary>
        public string TaggedDescription { get; internal set; }

        /// <summary>The group name given by the function's test function doc tag.</summary>
        public string TaggedGroupName { get; internal set; }

        /// <summary>The devices named by the function's devices doc tag.</summary>
        public IEnumerable<MELMELIA.ProjectClasses.DeviceRef> TaggedDevices { get; internal set; }
    }

    public abstract partial class VariableSymbol
    {
        private IXJEaseValue m_initialValue;

        /// <summary>The declared width in bits, 0 when none was given.</summary>
        public readonly uint Width;

        /// <summary>The value the variable starts with, or null.</summary>
        public IXJEaseValue InitialValue
        {
            get => m_initialValue;
            internal set => m_initialValue = value;
        }

        /// <summary>The element type and nesting depth of an array variable.</summary>
        public ExpressionType ArrayType { get; internal set; }
        public uint Depth { get; internal set; }

        /// <summary>The language version that introduced the variable.</summary>
        public XJEaseCompatVersion Introduced { get; internal set; }

        /// <summary>The description given by the parameter's doc tag.</summary>
        public string TaggedDescription { get; internal set; }

        /// <summary>Called when the variable becomes mutable, to retype its declaration.</summary>
        protected abstract void PromoteToMutable();
    }

    internal partial class FunctionVariableSymbol
    {
        private CodeVariableDeclarationStatement m_declaration;
    }

    internal partial class GlobalVariableSymbol
    {
        private CodeMemberField m_declaration;
    }

    /// <summary>A place where a variable is used: the symbol and the line.</summary>
    internal readonly partial struct VariableReference
    {
        public VariableSymbol Symbol { get; }
        public int LineNumber { get; }
    }
}

namespace MELMELIA.XJEase.Symbols
{
    internal partial class FunctionCallSite
    {
        /// <summary>The function the call was resolved to, or null while unresolved.</summary>
        public FunctionSymbol Target { get; private set; }
    }

    public partial class DeviceVariableSymbol
    {
        /// <summary>The variable of the device file.</summary>
        public VariableSymbol VariableSymbol { get; set; }
    }
}

namespace MELMELIA.XJEase
{
    internal static class IncludeLocationExtensions
    {
        /// <summary>The project path of the include file that the location leads into.</summary>
        public static string GetIncludeProjectPath(this FileLocation location, RootIoContext projectIo) =>
            projectIo.GetPathRelativeToProject(projectIo.GetFullPath(location.SubLocation.FileName));
    }
}

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>Names of the libraries an XJEase file can require files from.</summary>
    internal static class LibraryNames
    {
        /// <summary>The library supplied with MELMELIA.</summary>
        public const string Melmelia = "MELMELIA";
    }
}
