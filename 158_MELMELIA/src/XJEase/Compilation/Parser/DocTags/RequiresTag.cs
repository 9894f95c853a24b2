using MELMELIA.Collections;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An XJEase doc tag specifying an external (e. g. library) file that is required in order for this file to work.
    /// </summary>
    internal class RequiresTag : XJEaseDocTag
    {
        #region Properties

        /// <summary>The name of the tag in the code, not including the tag maker "@".</summary>
        public override string TagName => "requires";

        /// <inheritdoc/>
        public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions
        {
            // A fresh list is built on every read; the help link points at the file-level
            // @requires page.
            get
            {
                return new List<IHelpLinkOption<IXJEaseDocNode>>
                {
                    new HelpLinkOption<XJEaseFileDocTagCollection, RequiresTag>(),
                };
            }
        }

        /// <inheritdoc/>
        public override List<ISchemaNode<IXJEaseDocNode>> PermittedSubNodes
        {
            // Each of @libraryname and @filename may appear at most once, and they are checked
            // against each other below.
            get
            {
                return new List<ISchemaNode<IXJEaseDocNode>>
                {
                    new SchemaNode<LibraryNameTag>(maximumInstances: 1u),
                    new SchemaNode<FilenameTag>(maximumInstances: 1u),
                };
            }
        }

        /// <inheritdoc/>
        public override int? MinimumArguments => 1;

        /// <summary>The name of the required file.</summary>
        public string FileName => GetArgumentString(0);

        /// <summary>Whether this file is a filename, rather than a library name.</summary>
        public bool IsFilename => GetTag<FilenameTag>() != null;

        /// <summary>The name of the library that this file belongs to (<c>null</c> if this is a filename).</summary>
        public string? LibraryName => GetTag<LibraryNameTag>()?.Name ?? (IsFilename ? null : LibraryNames.Melmelia);

        /// <summary>Builder for an argument string.</summary>
        protected override IXJEaseDocArgumentStringBuilder ArgumentStringBuilder { get; } = new XJEaseDocStringBuilder();

        #endregion

        /// <inheritdoc/>
        protected override void ValidateInternal()
        {
            // The file name is only checked after the argument count has passed.
            if (!ValidateCommon())
            {
                return;
            }

            // The name is checked as a file name even when a library name is given.
            if (!PathUtils.IsFileNameValid(FileName))
            {
                AddWarning(WarningId.InvalidDocTagValue, FileName.Sanitise(), new TagHelpLink<RequiresTag>(), "The name specified is not valid for use as a file name.");
                return;
            }

            // With no @libraryname, LibraryName is null when @filename is present, so this warning
            // fires only when both tags are given.
            if (LibraryName != null && IsFilename)
            {
                AddWarning(WarningId.InvalidDocTagContext, new TagHelpLink<FilenameTag>(), "The @libraryname and @filename tags cannot both be specified for the same file.");
                return;
            }

            IsValid = true;
        }
    }
}
