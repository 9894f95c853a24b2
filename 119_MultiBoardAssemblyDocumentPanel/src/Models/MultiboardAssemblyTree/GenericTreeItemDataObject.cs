/*
 * Base tree-item model that passes lock and visibility changes to the object state controller
 * under the item's SourceId, while selection stays a local flag.
 */
using System;
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using RT_MBA.Controller;

namespace MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree
{
    public class GenericTreeItemDataObject : IDataObject
    {
        /// <summary>
        /// Every instance gets a fresh Id; ParentId and SourceId start empty until they are
        /// assigned.
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();
        public Guid ParentId { get; set; } = Guid.Empty;
        public Guid SourceId { get; set; } = Guid.Empty;

        public string Name { get; set; }

        public IMBA_ObjectStateController ObjectStateController { get; set; }
        public IMBA_SelectionController SelectionController { get; set; }
        public IMBA_DocumentController DocumentController { get; set; }

        private bool isLocked;

        public virtual bool IsLocked {
            get {
                return isLocked; 
            }
            set {
                // Setting the same value returns early, so the controller hears only real changes;
                // with no controller, the field still changes.
                if (isLocked == value)
                    return;
                isLocked = value;
                
                ObjectStateController?.SetState(SourceId, RT_MBA.Controller.TMBAObjectStateKind.msk_IsLocked, isLocked);
            }
        }

        /// <summary>
        /// Items start visible, and the controller is not told of this initial value.
        /// </summary>
        private bool isVisible = true;
        public virtual bool IsVisible {
            get {
                return isVisible;
            }
            set {
                if (isVisible == value)
                    return; 
                isVisible = value;

                ObjectStateController?.SetState(SourceId, RT_MBA.Controller.TMBAObjectStateKind.msk_IsVisible, isVisible);
            }
        }


        private bool isSelected;
        public virtual bool IsSelected {
            get
            {
                return  isSelected; 
            }
            set {
                // Unlike lock and visibility, selection is not passed on; this class never uses
                // SelectionController.
                if (isSelected == value)
                    return;
                isSelected = value;
            }
        }
    }
}
