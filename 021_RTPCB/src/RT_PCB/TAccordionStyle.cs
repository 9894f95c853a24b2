namespace RT_PCB
{
	/// <summary>
	/// Byte-sized enum; do not reorder, because the stored values follow position.
	/// </summary>
	public enum TAccordionStyle : byte
	{
		asMittered45DegreeLines,
		asMitteredArcs,
		asRounded
	}
}
