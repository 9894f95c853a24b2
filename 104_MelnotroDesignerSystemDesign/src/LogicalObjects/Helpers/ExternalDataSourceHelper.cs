/*
 * Compares and tests external data sources by SourceType: file sources through their SourceProject
 * text, version sources through their project and revision GUID strings. Both methods throw
 * ArgumentOutOfRangeException for any other SourceType.
 */
using System;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Helpers
{
    internal static class ExternalDataSourceHelper
    {
        internal static bool IsEquals(this ExternalDataSource source1, ExternalDataSource source2)
        {
            // Different types are unequal before the switch, so the throw below needs both sources
            // to share an unhandled type.
            if (source1.SourceType != source2.SourceType)
            {
                return false;
            }

            switch (source1.SourceType)
            {
                case SourceType.File:
                    return StringHelper.SameText(source1.SourceProject, source2.SourceProject);

                case SourceType.Version:
                    // Names are ignored here: two versions with the same GUIDs but different names
                    // are equal.
                    return source1.ProjectGuid == source2.ProjectGuid &&
                        source1.RevisionGuid == source2.RevisionGuid;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        internal static bool IsEmpty(this ExternalDataSource source)
        {
            switch (source.SourceType)
            {
                case SourceType.File:
                    return string.IsNullOrWhiteSpace(source.SourceProject);

                case SourceType.Version:
                    // A version source is empty only when all four fields are blank; one filled
                    // field makes it non-empty.
                    return string.IsNullOrWhiteSpace(source.ProjectGuid) &&
                        string.IsNullOrWhiteSpace(source.ProjectName) &&
                        string.IsNullOrWhiteSpace(source.RevisionGuid) &&
                        string.IsNullOrWhiteSpace(source.RevisionName);

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
