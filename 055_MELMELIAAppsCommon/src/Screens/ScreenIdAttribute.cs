/*
 * Marks a screen class with its id and category, plus an optional tooltip, sort position and image
 * resource name, all set once in the constructor.
 */
using System;
using MELMELIA.Common;
using MELMELIA.Controls.Util;

namespace MELMELIA.AppsCommon.Screens
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ScreenIdAttribute : Attribute
    {
        public ScreenId Id { get; private set; }
        public ScreenCategory Category { get; private set; }

        public string ToolTipText { get; private set; }
        public int SortIndex { get; private set; }
        public string ImageResourceName { get; private set; }
        /// <summary>
        /// Defaults are an empty tooltip, an empty image resource name and a SortIndex of -1;
        /// ScreenTypeList only picks up ScreenBase subclasses that carry this attribute.
        /// </summary>
        public ScreenIdAttribute(ScreenId id, ScreenCategory category, string toolTipText = "", int sortIndex = -1, string imageResourceName = "")
        {
            Id = id;
            Category = category;
            ToolTipText = toolTipText;
            SortIndex = sortIndex;
            ImageResourceName = imageResourceName;
        }
    }
}
