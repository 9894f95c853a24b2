/*
 * Byte-sized accordion modes numbered from zero: Accordion 0, Trombone 1, Sawtooth 2.
 */
namespace RT_PCB
{
	public enum TAccordionMode : byte
	{
		eAccordionMode_Accordion,
		eAccordionMode_Trombone,
		eAccordionMode_Sawtooth
	}
}
