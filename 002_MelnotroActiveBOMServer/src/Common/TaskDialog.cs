/*
 * Shows a command-link task dialog and returns the chosen SelectionOption, or null. Options holds
 * the title, texts, icon and buttons. Each button label joins the option's Title and Details with
 * a newline. The settings are gathered in a TaskDialogInterop TaskDialogOptions, but the dialog
 * runs through DXP.Utils.RunTaskDialog with no common buttons.
 */
using System;
using System.Linq;
using TaskDialogInterop;

namespace Melnotro.ActiveBOM.Server.Common
{
    public static class TaskDialog
    {
        public enum Icon
        {
            tiBlank = 0,
            tiWarning = 1,
            tiQuestion = 2,
            tiError = 3,
            tiInformation = 4,
            tiNotUsed = 5,
            tiShield = 6
        };

        public class SelectionOption
        {
            public string Title { get; }
            public string Details { get; }
            public object Tag { get; }

            public SelectionOption(string title, string details, object tag = null)
            {
                Details = details;
                Tag = tag;
                Title = title;
            }
        }

        public class Options
        {
            public string Title { get; set; }
            public string MainInstruction { get; set; }
            public string Content { get; set; }
            public Icon MainIcon { get; set; }
            public SelectionOption[] CommandButtons { get; set; }
            public bool AllowDialogCancellation { get; set; } = true;
        }

        public static SelectionOption Show(Options options)
        {
            var settings = new TaskDialogOptions
            {
                Title = options.Title,
                MainInstruction = options.MainInstruction,
                Content = options.Content,
                CommandButtons = options.CommandButtons.Select(o => o.Title + "\n" + o.Details).ToArray(),
                MainIcon = ToVistaIcon(options.MainIcon),
                AllowDialogCancellation = options.AllowDialogCancellation
            };

            // The DXP icon is found by parsing this enum's member name case-insensitively; if
            // parsing fails, taskDialogIcon is left at its enum default.
            Enum.TryParse(options.MainIcon.ToString(), true, out DXP.TaskDialogIcon taskDialogIcon);

            var result = DXP.Utils.RunTaskDialog(settings.Title,
                settings.MainInstruction, settings.Content,
                settings.CommandButtons.ToList(), taskDialogIcon, DXP.TaskDialogCommonButtons.None);
            // Results 2 to 11 map to buttons by subtracting 2, so result 3 returns
            // CommandButtons[1]. Any other result gives null, so at most ten buttons can be
            // returned.
            return (int)result >= 2 && (int)result <= 11 ? options.CommandButtons[(int)result - 2] : null as SelectionOption;
        }

        private static VistaTaskDialogIcon ToVistaIcon(Icon icon)
        {
            // tiQuestion maps to the Information icon and tiNotUsed to None; a value outside the
            // enum throws.
            switch (icon)
            {
                case Icon.tiBlank:
                    return VistaTaskDialogIcon.None;
                case Icon.tiWarning:
                    return VistaTaskDialogIcon.Warning;
                case Icon.tiQuestion:
                    return VistaTaskDialogIcon.Information;
                case Icon.tiError:
                    return VistaTaskDialogIcon.Error;
                case Icon.tiInformation:
                    return VistaTaskDialogIcon.Information;
                case Icon.tiNotUsed:
                    return VistaTaskDialogIcon.None;
                case Icon.tiShield:
                    return VistaTaskDialogIcon.Shield;
                default:
                    throw new ArgumentOutOfRangeException(nameof(icon), icon, null);
            }
        }

        /// <summary>
        /// Removes every ampersand from Title, so "&amp;Save" becomes "Save".
        /// </summary>
        public static string VisibleTitle(this SelectionOption button)
            => button.Title.Replace(@"&", "");
    }
}
