/*
 * Turns a file-level doc comment into lists of records that later stages can use. Populate parses
 * the segments into a file tag collection, then maps each bus, requires, copy and config-variable
 * tag to its own record, keeping the tag's location for diagnostics. Each call appends to the
 * lists, so calling Populate twice duplicates every entry.
 */
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.XJEase.Preamble;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    public class XJEaseFileDocDescriptor: XJEaseDocDescriptorBase
    {
        public List<Bus> Busses { get; } = new List<Bus>();

        public List<RequiredFile> RequiredFiles { get; } = new List<RequiredFile>();

        public List<CopyText> CopyTexts { get; } = new List<CopyText>();

        public List<ConfigVariable> ConfigVariables { get; } = new List<ConfigVariable>();

        internal override void Populate(List<FileSegment> fileSegments, FileLocation fileLocation)
        {
            var collection = new XJEaseFileDocTagCollection { Location = fileLocation };
            Parse(fileSegments, collection, fileLocation);

            foreach (var tag in collection.GetTags<BusTag>())
            {
                // A bus with no disable-value tag defaults to Off, and one with no test-coverage
                // tag defaults to Pin.
                var disableValue = tag.GetTag<DisableValueTag>()?.Value ?? DriveValue.Off;
                var testCoverage = tag.GetTag<TestCoverageTag>()?.Value ?? NcTestCoverage.Pin;
 
                Busses.Add(new Bus(tag.Name, disableValue, testCoverage, tag.Location));
            }

            foreach (var tag in collection.GetTags<RequiresTag>())
            {
                var requiredFile = new RequiredFile(tag.FileName, tag.LibraryName, tag.Location);
                RequiredFiles.Add(requiredFile);
            }

            foreach (var tag in collection.GetTags<CopyTag>())
            {
                CopyTexts.Add(new CopyText(tag.Text, tag.Location));
            }

            foreach (var tag in collection.GetTags<ConfigVariableTag>())
            {
                // Each list option supplies a display text and its value, which together form the
                // enum choices. The option's value tag is read without a null check, so it must be
                // present.
                List<ConfigVariableFactory.EnumValue> enumValues = new List<ConfigVariableFactory.EnumValue>();
                foreach (var listOptionTag in tag.GetTags<ListOptionTag>())
                {
                    enumValues.Add(new ConfigVariableFactory.EnumValue(listOptionTag.Text, listOptionTag.GetTag<ValueTag>().Text));
                }

                // The type and display-name tags are also dereferenced directly. A missing
                // description becomes an empty string, while a missing default value is passed on
                // as null.
                var type = tag.GetTag<TypeTag>().Name;
                var name = tag.GetTag<DisplayNameTag>().Name;
                var description = tag.GetTag<DescriptionTag>()?.Text ?? "";
                var defaultValue = tag.GetTag<DefaultValueTag>()?.Text;
                var variable = ConfigVariableFactory.Create(tag.Name, type, name, description, defaultValue, enumValues, null, false);
                ConfigVariables.Add(new ConfigVariable(variable, tag.Location));
            }
        }

        public record Bus(string Name, DriveValue DisableValue, NcTestCoverage TestCoverage, FileLocation Location);

        public record RequiredFile(string Name, string LibraryName, FileLocation Location);

        public record CopyText(string Text, FileLocation Location);

        public record ConfigVariable(ProjectClasses.Config.Variable Variable, FileLocation Location);
    }
}
