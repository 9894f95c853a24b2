/*
 * Serialized entry type with two values. As a plain enum, Male is 0 and Female is 1.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1.ConnectionEntries;
using Melnotro.Designer.SystemDesign.Services.Serialization;
using System.ComponentModel;
using System.IO.Compression;
using Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1.Components;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
    public enum EntryTypeData
    {
        Male,
        Female
    }
}
