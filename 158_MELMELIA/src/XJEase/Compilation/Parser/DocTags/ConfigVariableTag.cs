/*
 * Defines the "configvariable" documentation tag, which names one configuration variable and holds
 * its type, display name, optional description and default, and any list options. Validation first
 * runs the shared checks and then tests the name against the configuration variable naming rules.
 * For enum types it also checks that at least one list option exists, that each option value suits
 * the type and that any default matches an option. A failed check adds a warning but does not stop
 * the others, and the combined result is stored in IsValid at the end.
 */
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses.Config;
using MELMELIA.XJEase.Doc;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    internal class ConfigVariableTag : XJEaseDocTag
    {
        public override string TagName => "configvariable";
        public override System.Collections.Generic.List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions => new System.Collections.Generic.List<IHelpLinkOption<IXJEaseDocNode>>
        { new HelpLinkOption<XJEaseFileDocTagCollection, ConfigVariableTag>() };

        /// <summary>
        /// Type and display name must each appear exactly once, description and default at most
        /// once, and list options any number of times.
        /// </summary>
        public override System.Collections.Generic.List<ISchemaNode<IXJEaseDocNode>> PermittedSubNodes =>
            new System.Collections.Generic.List<ISchemaNode<IXJEaseDocNode>>
            {
                new SchemaNode<TypeTag>(minimumInstances: 1, maximumInstances: 1),

                new SchemaNode<DisplayNameTag>(minimumInstances: 1, maximumInstances: 1),

                new SchemaNode<DescriptionTag>(maximumInstances: 1),

                new SchemaNode<DefaultValueTag>(maximumInstances: 1),

                new SchemaNode<ListOptionTag>()
            };

        public override int? MinimumArguments => 1;

        public override int? MaximumArguments => 1;

        public string Name => Arguments.FirstOrDefault();

        protected override void ValidateInternal()
        {
            // Perform basic checks
            bool isValid = ValidateCommon();

            // Config variable name specific checks
            if (Name != null && ConfigVariableValidator.IsValidName(Name) == false)
            {
                AddWarning(WarningId.InvalidDocTagValue, Name.Sanitise(), new TagHelpLink<ConfigVariableTag>(),
                           "Configuration variable names may contain only the letters A-Z and a-z, digits 0-9 and underscores, " +
                           "and may not start with an underscore, be an XJEase keyword or be an XJEase built-in function name.");

                isValid = false;
            }

            // ListOption and DefaultValue specific checks
            TypeTag typeTag = GetTag<TypeTag>();
            // Only enum types are checked against list options; for any other type, list options
            // and the default are not checked here.
            if (typeTag != null && VariableTypeNames.IsTypeNameEnum(typeTag.Name))
            {
                DefaultValueTag defaultValueTag = GetTag<DefaultValueTag>();
                System.Collections.Generic.IReadOnlyList<ListOptionTag> listOptionTags = GetTags<ListOptionTag>();

                // With no options and a default given, the loop below does not run, so the
                // default-mismatch warning is added as well.
                if (listOptionTags.Count() == 0)
                {
                    AddWarning(WarningId.TooFewDocTagInstances, new TagHelpLink<ListOptionTag>(), "1");
                    isValid = false;
                }


                // Validate that there is at least 1 list option that matches the default value, if there is one
                bool hasMatchingListOption = (defaultValueTag == null);
                foreach (ListOptionTag listOption in listOptionTags)
                {
                    var value = listOption.GetTag<ValueTag>();

                    // Starts true when there is no default, so the mismatch test cannot fire then;
                    // with default B and options A, B the flag is false after A and true after B.
                    hasMatchingListOption |= value.Text == defaultValueTag?.Text;

                    if (ConfigVariableValidator.IsValidValue(value.Text, typeTag.Name) == false)
                    {
                        AddWarning(WarningId.InvalidDocTagValue,
                                   value.Text.Sanitise(),
                                   new TagHelpLink<ListOptionTag>(),
                                   "This is not a valid value for a configuration variable of type " + VariableTypeNames.LookupUiName(typeTag.Name) + ".");
                        isValid = false;
                    }
                }

                // Reaching here means a default exists, because a missing default starts the flag
                // at true, so defaultValueTag.Text can be read.
                if (!hasMatchingListOption)
                {
                    AddWarning(WarningId.InvalidDocTagValue,
                               defaultValueTag.Text.Sanitise(),
                               new TagHelpLink<DefaultValueTag>(),
                               "The value must match a provided list option value.");
                    isValid = false;
                }
            }

            IsValid = isValid;
        }
    }
}
