/*
 * Holds a view configuration's name, index and edit permission; after construction only the name
 * can change.
 */
using System;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class ViewConfigurationModel
    {

        public ViewConfigurationModel(string name, int index, bool canEdit)
        {
            Name = name;
            Index = index;
            CanEdit = canEdit;
        }

        
        public string Name { get; set; }

        public int Index { get; }

        public bool CanEdit { get; }
    }
}
