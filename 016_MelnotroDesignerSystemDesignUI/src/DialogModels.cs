using System;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.Common.Infrastructure.Models;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;

namespace Melnotro.Designer.SystemDesign.UI.Models.HitTestResolver
{
    /// <summary>One item found under the cursor, as the hit-test popup lists it.</summary>
    public class HitTestedItem : ObservableObject
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public object SourceObject { get; set; }
    }
}

namespace Melnotro.Designer.SystemDesign.UI.Models.SplitEntries
{
    /// <summary>A module entry offered for splitting, with its parts or pins.</summary>
    public class ModuleEntryModel : ObservableObject
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string MatedDescription { get; set; }
        public IEnumerable<ModuleEntryComponent> Components { get; set; }
    }

    /// <summary>A part or pin of a module entry; checked ones go to the new entry.</summary>
    public class ModuleEntryComponent : ObservableObject
    {
        private bool isChecked;
        private bool canCheck = true;

        public int Id { get; set; }
        public string ComponentName { get; set; }
        public string MatedComponentName { get; set; }
        public ModuleEntryComponentType ComponentType { get; set; }

        public event EventHandler<bool> IsCheckedChanged;

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (SetAndNotify(ref isChecked, value))
                    IsCheckedChanged?.Invoke(this, value);
            }
        }

        public bool CanCheck
        {
            get { return canCheck; }
            set { SetAndNotify(ref canCheck, value); }
        }
    }
}
