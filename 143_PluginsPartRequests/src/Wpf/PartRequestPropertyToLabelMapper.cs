/*
 * Maps PartRequestTaskItem property names to localized column labels from the shared resources.
 * The labels name the field in validation messages. Only five property names have a label; any
 * other name, null included, returns null, and string.Format then shows an empty label.
 */
using Res = VaultExplorer.Common.Wpf.Properties.Resources;

namespace Plugins.PartRequests.Wpf
{
    public static class PartRequestPropertyToLabelMapper
    {
        public static string GetResourceString(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(PartRequestTaskItem.Description):
                    return Res.Column_Description;
                case nameof(PartRequestTaskItem.Manufacturer):
                    return Res.Column_Manufacturer;
                case nameof(PartRequestTaskItem.ManufacturerPartNumbers):
                    return Res.Column_ManufacturerPartNumbers;
                case nameof(PartRequestTaskItem.State):
                    return Res.Column_State;
                case nameof(PartRequestTaskItem.Assignee):
                    return Res.Column_Assignee;
            }

            return null;
        }
    }
}
