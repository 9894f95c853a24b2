/*
 * Read-only data for a part: its type, file name, designator and title.
 */
using RT_MBA.Types;
using System;

namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    public interface IPartDataObject : IDataObject
        {
        TMBAPartType PartType { get; }
        String PartFileName { get; }
        String Designator { get; }
        String Title { get; }
        }
    }
