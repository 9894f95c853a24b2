/*
 * Common shape of the panel's data objects: Id, ParentId and SourceId for identity, a name, lock,
 * visibility and selection flags, plus the object state, selection and document controllers. All
 * of these can be set.
 */
using System;
using System.Runtime.InteropServices;

namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    public interface IDataObject
        {
        Guid Id { get; set; }
        Guid ParentId { get; set; }
        RT_MBA.Controller.IMBA_ObjectStateController ObjectStateController { get; set; }
        RT_MBA.Controller.IMBA_SelectionController SelectionController { get; set; }
        RT_MBA.Controller.IMBA_DocumentController DocumentController { get; set; }
        Guid SourceId { get; set; }
        string Name { get; set; }
        bool IsLocked { get; set; }
        bool IsVisible { get; set; }
        bool IsSelected { get; set; }
        }
    }
