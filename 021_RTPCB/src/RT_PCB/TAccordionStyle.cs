namespace RT_PCB
{
	/// <summary>
	/// Byte-sized enum; do not reorder, because the stored values follow position.
	/// </summary>
	public enum TAccordionStyle : byte
	{
		asMittered45DegreeLines,
		asMitteredArcs,
		asRounded,
		// Names the callers use for these members.
		eAccordionStyle_MiteredWithArcs = 3,
		eAccordionStyle_MiteredWithLines = 4,
		eAccordionStyle_Rounded = asRounded,
	}
}
