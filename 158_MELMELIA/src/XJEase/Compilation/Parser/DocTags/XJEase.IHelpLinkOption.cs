using System;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary> Interface for a help link option of a documentation node.</summary>
    internal interface IHelpLinkOption<out T> where T : IXJEaseDocNode
    {
        /// <summary> Gets the help link. </summary>
        string HelpLink { get; }

        /// <summary> Gets the type of the parent node. </summary>
        Type ParentType { get; }
    }
}
