/*
 * IDataObject built from plain auto-properties: changing IsLocked or IsVisible reaches no
 * controller, UpdateState does nothing, and items start visible with a fresh Id.
 */
using System;
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using RT_MBA.Controller;
using RT_MBA.Types;

namespace MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree
{
    public class MockTreeItemDataObject : IDataObject
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public Guid ParentId { get; set; } = Guid.Empty;
        public Guid SourceId { get; set; } = Guid.Empty;
        public void UpdateState() { }
        public virtual string Name { get; set; } = "";

        public IMBA_ObjectStateController ObjectStateController { get; set; }
        public IMBA_SelectionController SelectionController { get; set; }
        public IMBA_DocumentController DocumentController { get; set; }

        public virtual bool IsLocked { get; set; }
        public virtual bool IsVisible { get; set; } = true; 
        public virtual bool IsSelected { get; set; }

        /// <summary>
        /// Kind has no setter and no initializer, so it always holds its default value.
        /// </summary>
        public TMBAObjectKind Kind { get; }
    }
}
