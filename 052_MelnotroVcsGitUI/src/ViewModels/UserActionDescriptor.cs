/*
 * Defines the per-file merge choices and a fixed list that pairs each choice with display text.
 * The text for KeepLocal and PreferRepository comes from their Description attributes via
 * EnumDescriptionConverter, read once in the static constructor. None gets an empty string
 * directly.
 */
using Melnotro.Controls.Wpf.Converters;
using System.Collections.Generic;
using System.Windows.Data;


namespace Melnotro.Vcs.Git.UI.ViewModels
{
    public enum UserAction
    {
        /// <summary>
        /// Read through the converter for the two non-None values, so changing these strings
        /// changes the list's text.
        /// </summary>
        [System.ComponentModel.Description("")]
        None,
        [System.ComponentModel.Description("Keep local")]
        KeepLocal,
        [System.ComponentModel.Description("Prefer repository version")]
        PreferRepository,
    }

    public class UserActionDescriptor
    {
        static UserActionDescriptor()
        {
            IValueConverter converter = new EnumDescriptionConverter();
            // Each "as string" cast yields null if the converter returns anything other than a
            // string.
            Descriptors = new List<UserActionDescriptor>
            {
                new UserActionDescriptor(UserAction.None, string.Empty),
                new UserActionDescriptor(UserAction.KeepLocal, converter.Convert(UserAction.KeepLocal, null, null, null) as string),
                new UserActionDescriptor(UserAction.PreferRepository, converter.Convert(UserAction.PreferRepository, null, null, null) as string)
            };
        }

        /// <summary>
        /// Despite its name, the first parameter holds any action.
        /// </summary>
        public UserActionDescriptor(UserAction keepLocal, string description)
        {
            this.Action = keepLocal;
            this.Description = description;
        }

        public UserAction Action { get; }

        public string Description { get; }

        public static List<UserActionDescriptor> Descriptors { get; }
    }
}
