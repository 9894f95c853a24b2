/*
 * Tags a chunk as alphanumeric or numeric.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.Services.Compare {
    public enum ChunkType {
        Alphanumeric,
        Numeric
    }
}
