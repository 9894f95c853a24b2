/*
 * Per-folder settings: an optional component template, null by default, and the names of
 * parameters to show, starting as an empty list.
 */
using LibraryMigrator.Engine.ComponentTemplateManager.Types;
using System.Collections.Generic;

namespace LibraryMigrator.Engine
{
    public class FolderAttributes
    {
        public ComponentTemplate ComponentTemplate { get; set; }

        public List<string> VisibleParameterList { get; set; }

        public FolderAttributes()
        {
            ComponentTemplate = null;

            VisibleParameterList = new List<string>();
        }
    }
}
