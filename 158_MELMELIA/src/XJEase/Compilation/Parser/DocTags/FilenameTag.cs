using MELMELIA.Collections;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An XJEase doc tag specifying that a parameter or required file is specified as a file name.
    /// </summary>
    internal class FilenameTag : XJEaseDocTag
    {
        #region Properties

        /// <summary>The name of the tag in the code, not including the tag maker "@".</summary>
        public override string TagName => "filename";

        /// <inheritdoc/>
        public override bool IsMarkerTag => true;

        /// <inheritdoc/>
        public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions
        {
            // The two options let the help link be chosen by parent, either @param or @requires.
            get
            {
                // One help link is listed for each parent that permits this marker tag.
                return new List<IHelpLinkOption<IXJEaseDocNode>>
                {
                    new HelpLinkOption<XJEaseFunctionDocTagCollection, ParamTag, FilenameTag>(),
                    new HelpLinkOption<XJEaseFileDocTagCollection, RequiresTag, FilenameTag>(),
                };
            }
        }

        #endregion
    }
}
