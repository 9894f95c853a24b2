/*
 * Builds the item list for a part's context menu from a multi-binding's values. First come the
 * found part's non-"PartRequest" commands. Next come the command view model's non-"Place"
 * commands: these either add their command to a same-named item already in the list, go into a
 * "Submit Request" submenu, or are added as new items. The submenu follows, then any MenuItem or
 * Separator objects passed in the values array. For example, with the found part offering "Open"
 * and the view model offering "Open", "Quote" (PartRequest) and "Buy" (Place), grouping gives
 * [Open, Submit Request > Quote].
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Melnotro.Edp.Search.Common.View.PartRequest.ViewModels.CommonTemplates;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid;

// ReSharper disable once CheckNamespace
namespace Melnotro.Edp.PartSearch.Views.PartSearch.Converters
{
    public class PartRequestMenuItemCommandConverter : IMultiValueConverter
    {
        public bool GroupRequestCommand { get; set; }
        public IValueConverter SystemNameToIconConverter { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var result = new List<object>();
            // Inputs are matched by type, not by position, so the binding may list them in any
            // order; a missing view model yields only the submenu check and the passed-in items.
            var actions = values.FirstOrDefault(x => x is PartRequestCommandsViewModel);
            var foundPart = values.FirstOrDefault(x => x is FoundPartViewModel) as FoundPartViewModel;
            var requestMenu = new MenuItem { Header = "Submit Request" };
            if (actions != null)
            {
                var commands = (PartRequestCommandsViewModel)actions;
                var additionalCommandsNames = new string[0];
                if (foundPart?.AvailableCommands != null)
                {
                    // These names are matched against the view model's commands below, so a
                    // found-part item is kept in place and only gets its command filled in.
                    additionalCommandsNames = foundPart.AvailableCommands.Where(x => x.GroupName != "PartRequest").Select(x => x.Name).ToArray();
                    foreach (var additional in foundPart.AvailableCommands.Where(x => x.GroupName != "PartRequest"))
                    {
                        result.Add(CreateMenuItem(additional));
                    }
                }
                foreach (var command in commands.Commands.Where(x => x.GroupName != "Place"))
                {
                    var item = CreateMenuItem(command);
                    // The icon converter is optional; a null result or Binding.DoNothing leaves
                    // the item without an icon.
                    var icon = SystemNameToIconConverter?.Convert(command.SystemName, typeof(string), null, CultureInfo.InvariantCulture);
                    if (icon != null && icon != Binding.DoNothing)
                    {
                        item.Icon = icon;
                    }
                    if (additionalCommandsNames.Contains(command.Name))
                    {
                        // Items are found by Tag, which CreateMenuItem sets to the command name,
                        // so the found-part item keeps its own title and tooltip but takes the
                        // view model's command, enabled state and icon.
                        var existingItem = result.OfType<MenuItem>().FirstOrDefault(x => (string)x.Tag == command.Name);
                        if (existingItem != null)
                        {
                            existingItem.Command = command.Command;
                            existingItem.IsEnabled = command.Command != null;
                            existingItem.Icon = item.Icon;
                        }
                    }

                    if (GroupRequestCommand && command.GroupName == "PartRequest")
                    {
                        requestMenu.Items.Add(item);
                    }
                    else if (!additionalCommandsNames.Contains(command.Name))
                    {
                        result.Add(item);
                    }
                }
            }
            // An empty submenu is left out, so "Submit Request" appears only when grouping put at
            // least one command into it.
            requestMenu.IsEnabled = !requestMenu.Items.IsEmpty;
            if (requestMenu.IsEnabled)
            {
                result.Add(requestMenu);
            }
            foreach (var value in values)
            {
                if (value is MenuItem)
                {
                    result.Add((MenuItem)value);
                }
                if (value is Separator)
                {
                    result.Add((Separator)value);
                }
            }
            return result;
        }

        /// <summary>
        /// Tag holds the command name for the merge lookup above; ShowOnDisabled keeps the tooltip
        /// visible when a null command disables the item.
        /// </summary>
        private MenuItem CreateMenuItem(PartRequestCommandViewModel cmd)
        {
            var menuItem = new MenuItem { Header = cmd.Title, Tag = cmd.Name, Command = cmd.Command, ToolTip = cmd.Tooltip };
            menuItem.SetValue(ToolTipService.ShowOnDisabledProperty, true);
            if (cmd.Command == null)
            {
                menuItem.IsEnabled = false;
            }
            return menuItem;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return new object[] { DependencyProperty.UnsetValue };
        }
    }
}
