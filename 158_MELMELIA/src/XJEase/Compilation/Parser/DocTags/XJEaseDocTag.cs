using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    internal abstract class XJEaseDocTag : XJEaseDocNode
    {
        public abstract string TagName { get; }

        /// <summary>
        /// True = Tag with no arguments and no closing tag e.g. <see cref="SeeAlsoTag"/>
        /// False = All other tags
        /// </summary>
        public virtual bool IsMarkerTag => false;

        /// <summary>
        /// True = Contents of tag will have new lines replaced with spaces and be delimited by commas e.g. <see cref="RefTag"/>
        /// False = All other tags
        /// </summary>
        public virtual bool HasCsvArguments => false;

        /// <summary>
        /// True = Contents of tag will NOT have new lines replaced with spaces e.g. <see cref="PyBlockTag"/>
        /// False = All other tags
        /// </summary>
        public virtual bool RequiresVerbatimArguments => false;


        public string TagSyntax => !string.IsNullOrEmpty(TagName) ? "@" + TagName : "";

        public override List<ISchemaNode<IXJEaseDocNode>> PermittedSubNodes => [];

        public virtual int? MinimumArguments => null;
        public virtual int? MaximumArguments => RequiresVerbatimArguments ? 1 : null;
        protected virtual IXJEaseDocArgumentStringBuilder? ArgumentStringBuilder => null;

        /// <summary>
        /// Provides access to all arguments
        /// </summary>
        protected List<string> Arguments
        {
            get
            {
                // CSV arguments are joined with spaces, which drops the null line markers, then
                // split on commas. For example, "x,", newline, "y" gives ["x", "y"].
                if (HasCsvArguments)
                {
                    return RawArguments.Where(a => a != null)
                                       .StringJoin(" ")
                                       .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                                       .Select(d => d.Trim())
                                       .Where(s => s.Length > 0)
                                       .ToList();
                }

                return RawArguments.Where(a => a != null)
                                   .ToList();
            }
        }

        protected override void AddWarning(WarningId id, params object[] warningArguments)
        {
            if (ParentNode is null)
            {
                throw new InvalidOperationException("Unable to add a warning to a tag which is not within a collection.");
            }

            // Warnings always go to the top collection, so a tag's warnings are collected in one
            // list for the whole tree.
            var rootNode = ParentNode;
            while (rootNode.ParentNode != null)
            {
                // Walk to the top of the hierarchy to find the root node of the tree,
                // which is guaranteed to be a collection
                rootNode = rootNode.ParentNode;
            }

            ((XJEaseDocTagCollectionBase)rootNode).AddWarning(id, Location, warningArguments);
        }

        protected override bool ValidateCommon()
        {
            var result = base.ValidateCommon();

            // Argument counts are checked after the sub-nodes, so warnings from children come
            // first. Failing a count overrides the sub-node result.
            if (MinimumArguments != null && Arguments.Count < MinimumArguments)
            {
                AddWarning(WarningId.TooFewDocTagArguments, new TagHelpLink(this), $"{MinimumArguments}");
                return false;
            }

            if (MaximumArguments != null && Arguments.Count > MaximumArguments)
            {
                AddWarning(WarningId.TooManyDocTagArguments, new TagHelpLink(this), $"{MaximumArguments}");
                return false;
            }

            return result;
        }

        /// <summary>
        /// Used during node creation only to add argument strings
        /// </summary>
        public void AddArgument(string arg)
        {
            if (IsMarkerTag)
            {
                throw new InvalidOperationException("XJEaseDoc Marker tags cannot be provided with arguments.");
            }

            RawArguments.Add(arg);
        }

        /// <summary>
        /// A null entry marks a line break. Arguments removes these, while GetArgumentString turns
        /// them into StartNewLine calls.
        /// </summary>
        public void AddNewLine() => RawArguments.Add(null!);

        /// <summary>
        /// Provides a parsed version of the original argument string, with all preceding arguments removed.
        /// For multi-argument tags, an optional number of initial arguments to ignore can be provided.
        /// </summary>
        protected string GetArgumentString(int initialArgumentsToIgnore, bool trim = true)
        {
            if (ArgumentStringBuilder == null)
            {
                throw new InvalidOperationException("Unable to retrieve argument string without an ArgumentStringBuilder specified.");
            }

            // The builder is shared state and is cleared on each call, so the string must be taken
            // before the next call.
            ArgumentStringBuilder.Clear();

            // The skip counts null line markers as well, so the number of ignored entries includes
            // any line breaks among them.
            foreach (var rawArgument in RawArguments.Skip(initialArgumentsToIgnore))
            {
                if (rawArgument is null)
                {
                    ArgumentStringBuilder.StartNewLine();
                }
                else
                {
                    ArgumentStringBuilder.AppendWord(rawArgument);
                }
            }

            var argumentString = ArgumentStringBuilder.ToString();
            return trim ? argumentString.Trim() : argumentString;
        }

        /// <summary>
        /// The full set of arguments with no processing
        /// </summary>
        protected List<string> RawArguments { get; } = [];
    }
}
