/*
 * Wraps a boundary-register segment as an assembly instance; its minimum and maximum length are
 * both the segment's length, so it never varies.
 */
using MELMELIA.Bsdl.Parser;

namespace MELMELIA.Bsdl.Registers;

internal class BoundarySegmentInstance : InstanceBase
{
    private readonly BoundarySegment m_segment;

    public string SegmentName => m_segment.Name;

    public override uint MinLength => m_segment.Length;

    public override uint MaxLength => m_segment.Length;

    public BoundarySegmentInstance(RegisterElement.Instance instance, BoundarySegment segment)
        : base(instance, null) => m_segment = segment;

    public override string ToString() => InstanceName + "->" + SegmentName;
}
